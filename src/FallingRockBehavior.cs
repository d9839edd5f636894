/*
 * Randomizes a spawned rock's fall speed, spin, size and palette colour at start. Each frame it
 * then moves the rock down and spins it about z, until the rock enters a trigger tagged
 * RockDestroyer, which destroys it.
 */
using UnityEngine;

public class FallingRockBehavior : MonoBehaviour {
    float fallSpeed;
    float rotationSpeed;
    Vector3 scale;
    float scaleAmountt;
    Color32[] colorPallete;
	// Use this for initialization
	void Start () {
        colorPallete = new Color32[2];
        // Float Random.Range includes both ends, so the rock falls 10 to 20 units and spins 100 to
        // 200 degrees per second.
        fallSpeed = Random.Range(10f, 20f);
        rotationSpeed = Random.Range(100f, 200f);

        scaleAmountt = Random.Range(0.2f, 0.65f);
        scale = new Vector3(scaleAmountt, scaleAmountt, 1);

        fallSpeed = Random.Range(10f, 20f);
        rotationSpeed = Random.Range(100f, 200f);

        scaleAmountt = Random.Range(0.2f, 0.65f);
        scale = new Vector3(scaleAmountt, scaleAmountt, 1);

        colorPallete[0] = hexToColor("1D3C4EFF");
        colorPallete[1] = hexToColor("1D3C4EFF");


        // Integer Random.Range excludes its top value, so the palette index is 0 or 1.
        GetComponent<SpriteRenderer>().color = colorPallete[Random.Range(0, 2)];
        GetComponent<SpriteRenderer>().color = colorPallete[Random.Range(0, 2)];
        transform.localScale = scale;
    }
	
	// Update is called once per frame
	void Update () {
        transform.position -= new Vector3(0, fallSpeed * Time.deltaTime, 0);
        transform.Rotate(Vector3.forward * Time.deltaTime * rotationSpeed);

    }
    void OnTriggerEnter2D(Collider2D col) {
        if(col.gameObject.tag == "RockDestroyer") {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Drops any 0x and # prefixes, then reads only the first six hex digits as red, green and
    /// blue, so "#FF8000" gives 255, 128, 0. Later digits are ignored and alpha is always 255;
    /// fewer than six digits makes Substring throw.
    /// </summary>
    public Color hexToColor(string hex) {
        hex = hex.Replace("0x", "");//in case the string is formatted 0xFFFFFF
        hex = hex.Replace("#", "");//in case the string is formatted #FFFFFF
        byte a = 255;//assume fully visible unless specified in hex
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
      
        return new Color32(r, g, b, a);
    }
}

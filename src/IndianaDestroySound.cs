using UnityEngine;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

/// <summary>
/// Has no members besides an empty constructor.
/// </summary>
public class IndianaDestroySound : MonoBehaviour {

    public IndianaDestroySound()
    {
    }
}

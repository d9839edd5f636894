using UnityEngine;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

/// <summary>
/// Has no members.
/// </summary>
public class IndianaDestroySound : MonoBehaviour {
}

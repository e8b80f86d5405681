// Stand-in for the Text of Unity's UI.
namespace UnityEngine.UI;

public class Text : MonoBehaviour {

    public string text;
}

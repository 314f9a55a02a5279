using UnityEngine;

public class BackTextMaker : MonoBehaviour
{

  void Start()
  {
    // The first child copies text and size in black to act as a shadow, once at Start only.
    transform.GetChild(0).guiText.text = guiText.text;
    transform.GetChild(0).guiText.fontSize = guiText.fontSize;
    transform.GetChild(0).guiText.color = Color.black;
  }

  // Update is called once per frame
  void Update()
  {

  }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Once enabled, types its Text's text one character at a time.
/// </summary>
public class TypeWriterEffect : MonoBehaviour
{
    public float letterDelay = 0.05f;
    Text txt;
    string fullText;
    float typed;

    void OnEnable()
    {
        txt = GetComponent<Text>();
        fullText = txt.text;
        txt.text = "";
        typed = 0;
    }

    void Update()
    {
        if (txt.text.Length < fullText.Length)
        {
            typed += Time.deltaTime / letterDelay;
            txt.text = fullText.Substring(0, System.Math.Min(fullText.Length, (int)typed));
        }
    }
}

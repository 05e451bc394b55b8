/*
 * Splits the text file into lines at start and shows textLines[currentLine] every frame; an
 * endAtLine of 0 becomes the last index, e.g. 5 lines give 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class textBoxManager : MonoBehaviour
{
    public GameObject textBox;
    public Text theText;

    public TextAsset textFile;
    public string[] textLines;

    public int currentLine;
    public int endAtLine;


    void Start()
    {
        if (textFile != null)
        {
            textLines = (textFile.text.Split('\n'));
        }
        if (endAtLine == 0) 
        { 
         endAtLine = (textLines.Length -1);
        }
    }

    void Update()
    {
        theText.text = textLines[currentLine];

    }
}

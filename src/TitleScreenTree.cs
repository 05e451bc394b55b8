/*
 * Gives each title-screen tree a random sprite, copies its texture into the material's _sprite
 * property, and destroys the tree once it passes x = 13.
 */
using System.Collections.Generic;
using UnityEngine;

public class TitleScreenTree : MonoBehaviour
{
    public List<Sprite> treeSprites;

    void Start()
    {
        Material mat = GetComponent<SpriteRenderer>().material;
        // Integer Range excludes its upper bound, so treeNum is 1 to 99: 1–29 pick sprite 0, 30–59
        // sprite 1, 60–89 sprite 3 and 90–99 sprite 2, so the list needs at least four entries.
        int treeNum = UnityEngine.Random.Range(1, 100);
        Debug.Log("Treee num: " + treeNum);
        if (treeNum < 30)
        {
            GetComponent<SpriteRenderer>().sprite = treeSprites[0];
            mat.SetTexture("_sprite", treeSprites[0].texture);
        }
        else if (treeNum < 60)
        {
            GetComponent<SpriteRenderer>().sprite = treeSprites[1];
            mat.SetTexture("_sprite", treeSprites[1].texture);
        }
        else if (treeNum < 90)
        {
            GetComponent<SpriteRenderer>().sprite = treeSprites[3];
            mat.SetTexture("_sprite", treeSprites[3].texture);
        }
        else if (treeNum <= 100)
        {
            GetComponent<SpriteRenderer>().sprite = treeSprites[2];
            mat.SetTexture("_sprite", treeSprites[2].texture);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(gameObject.transform.position.x > 13)
        Destroy(gameObject);
    }
}

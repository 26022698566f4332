/*
 * Holds the scene's single set of bits. Create spawns one good bit at the manager's position and
 * then the requested number of bad bits, one per frame, at fixed positions. The allBits list
 * tracks bad bits for cutting, destroying half and clearing; cutting and destroying half also
 * lower GameController's bit count. Bits that explode on a border remove themselves through
 * RemoveBit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BitsManager : MonoBehaviour {

    public static BitsManager instance;

    public GameObject goodbit;
    public GameObject badbit;
    public GameObject inplayGoodBit;

    public List<GameObject> allBits = new List<GameObject>();

    /// <summary>
    /// World positions on a 0.2 grid that spiral outward around the origin ring by ring and leave
    /// the centre free; there are 63 entries, so at most 63 bad bits can be created.
    /// </summary>
    Vector2[] badBitPositions = new Vector2[] { 
        new Vector2(0f, 0.2f),
        new Vector2(0.2f, 0.2f),
        new Vector2(0.2f, 0f),
        new Vector2(0.2f, -0.2f),
        new Vector2(0f, -0.2f),
        new Vector2(-0.2f, -0.2f),
        new Vector2(-0.2f, 0f),
        new Vector2(-0.2f, 0.2f),
        new Vector2(-0.2f, 0.4f),
        new Vector2(0f, 0.4f),
        new Vector2(0.2f, 0.4f),
        new Vector2(0.4f, 0.4f),
        new Vector2(0.4f, 0.2f),
        new Vector2(0.4f, 0f),
        new Vector2(0.4f, -0.2f),
        new Vector2(0.4f, -0.4f),
        new Vector2(0.2f, -0.4f),
        new Vector2(0f, -0.4f),
        new Vector2(-0.2f, -0.4f),
        new Vector2(-0.4f, -0.4f),
        new Vector2(-0.4f, -0.2f),
        new Vector2(-0.4f, 0f),
        new Vector2(-0.4f, 0.2f),
        new Vector2(-0.4f, 0.4f),
        new Vector2(-0.4f, 0.6f),
        new Vector2(-0.2f, 0.6f),
        new Vector2(0f, 0.6f),
        new Vector2(0.2f, 0.6f),
        new Vector2(0.4f, 0.6f),
        new Vector2(0.6f, 0.6f),
        new Vector2(0.6f, 0.4f),
        new Vector2(0.6f, 0.2f),
        new Vector2(0.6f, 0f),
        new Vector2(0.6f, -0.2f),
        new Vector2(0.6f, -0.4f),
        new Vector2(0.6f, -0.6f),
        new Vector2(0.4f, -0.6f),
        new Vector2(0.2f, -0.6f),
        new Vector2(0f, -0.6f),
        new Vector2(-0.2f, -0.6f),
        new Vector2(-0.4f, -0.6f),
        new Vector2(-0.6f, -0.6f),
        new Vector2(-0.6f, -0.4f),
        new Vector2(-0.6f, -0.2f),
        new Vector2(-0.6f, 0f),
        new Vector2(-0.6f, 0.2f),
        new Vector2(-0.6f, 0.4f),
        new Vector2(-0.6f, 0.6f),
        new Vector2(-0.6f, 0.8f),
        new Vector2(-0.4f, 0.8f),
        new Vector2(-0.2f, 0.8f),
        new Vector2(0f, 0.8f),
        new Vector2(0.2f, 0.8f),
        new Vector2(0.4f, 0.8f),
        new Vector2(0.6f, 0.8f),
        new Vector2(0.8f, 0.8f),
        new Vector2(0.8f, 0.6f),
        new Vector2(0.8f, 0.4f),
        new Vector2(0.8f, 0.2f),
        new Vector2(0.8f, 0f),
        new Vector2(0.8f, -0.2f),
        new Vector2(0.8f, -0.4f),
        new Vector2(0.8f, -0.6f)
    };

    void Awake()
    {
        instance = this;
    }

    public void Create(int numberOfBits)
    {
        inplayGoodBit = Instantiate(goodbit, this.gameObject.transform.position, Quaternion.identity) as GameObject;
        inplayGoodBit.name = "GoodBit";
        inplayGoodBit.transform.parent = this.gameObject.transform;
        GameController.instance.isGoodBitActive = true;
        // Bad bits are created over several frames, so allBits is incomplete until the coroutine
        // has run once per bit.
        StartCoroutine(CreateBadBits(numberOfBits));        
    } 

    IEnumerator CreateBadBits(int bits)
    {
        for (int h = 0; h < bits; h++)
        {
            // Positions are absolute world coordinates, not offsets from the manager, even though
            // each bit is parented to it.
            GameObject newbitBad = Instantiate(badbit, badBitPositions[h], Quaternion.identity) as GameObject;
            newbitBad.transform.parent = this.gameObject.transform;
            allBits.Add(newbitBad);
            yield return null;
        }
    }

    public void RemoveBit(GameObject deadBit)
    {       
        allBits.Remove(deadBit);
    }

    public void DestroyFiftyPercent()
    {
        // Integer half of the list: with 7 bits halfCount is 3, so indexes 1, 2 and 3 are
        // destroyed and index 0 is left alone; destroyed bits stay in allBits.
        int halfCount = allBits.Count / 2;

        for (int i = 1; i < halfCount + 1; i++)
        {
            BitController _bitController = allBits[i].GetComponent<BitController>();
            _bitController.SelfDestruct();
            GameController.instance.NumberOfBits--;
        }
    }


    public void CutBits(int percent)
    {
        float fraction = percent * 0.01f;
        // Rounds up: 10 bits at 25 percent gives 2.5, so 3 bits are cut; percent must stay within
        // 0 to 100 so that cutCount never exceeds the list size.
        int cutCount = Mathf.CeilToInt(allBits.Count * fraction);
        Debug.Log("cutting bits by: " + percent + "% - All bits: " + allBits.Count + " - cut bits: " + cutCount);
        for (int i = 0; i < cutCount; i++)
        {
            Debug.Log("Removing bit #" + i);
            // Always takes the head of the list, because removing index 0 on each pass shifts the
            // next bit to the front.
            BitController _bitController = allBits[0].GetComponent<BitController>();

            _bitController.SelfDestruct();

            GameController.instance.NumberOfBits--;
            allBits.Remove(allBits[0]);
        }     
    }

    

    public void ClearBits()
    {
        for (int i = 0; i < allBits.Count; i++)
        {
            // Entries already destroyed elsewhere compare as false under Unity's object check and
            // are skipped.
            if (allBits[i])
            {
                Destroy(allBits[i]);
            }
        }

        if (inplayGoodBit)
        {
            Destroy(inplayGoodBit);
        }

        allBits.Clear();
    }

}

/*
 * Turns an array of line GameObjects on and off, recording each index shown through EnableLine in
 * tmpLineNo. TurnBasedLineDisplay uses that record to show the lines one at a time every two
 * seconds, then all together, and repeat. DisableAllLines stops that cycle and clears the record.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LineManager : MonoBehaviour {

	public GameObject[] Lines;
    public int no;
    public static LineManager instance;
    private int currentLine;
    public List<int> tmpLineNo = new List<int>();

    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void EnableAllLines()
    {
        for (int i = 0; i < tmpLineNo.Count; i++)
        {
            Lines[tmpLineNo[i]].SetActive(true);
        }
    }

	public void DisableAllLines(){
        StopCoroutine("WaitForSomeTime");
		for (int i = 0; i < Lines.Length; i++)
        {
			Lines[i].SetActive(false);
		}
        // With the record empty, the next TurnBasedLineDisplay starts nothing until EnableLine is
        // called again.
        tmpLineNo.RemoveRange(0,tmpLineNo.Count);
    }

    public void EnableLine(int lineNo)
    {
        Lines[lineNo].SetActive(true);
        tmpLineNo.Add(lineNo);
    }

	public void DisplayLines(int lineNo){
		DisableAllLines ();
		// Shows the first lineNo lines (3 shows indices 0 to 2) without recording them.
		for (int i = 0; i < lineNo; i++) {
			Lines [i].SetActive (true);
		}
	}

    private void DisableLine(int lineNo)
    {
        for (int i = 0; i < tmpLineNo.Count; i++)
        {
            Lines[tmpLineNo[i]].SetActive(false);
        }
    }

    public void TurnBasedLineDisplay()
    {
        currentLine = 0;
        if (tmpLineNo.Count > 0) { 
            StartCoroutine("WaitForSomeTime");
        }
    }

    IEnumerator WaitForSomeTime()
    {
        yield return new WaitForSeconds(2);
        if (currentLine < tmpLineNo.Count)
        {
            // Hides every recorded line so only tmpLineNo[currentLine] shows; with a record of
            // [4,7] the display goes 4, then 7, then both.
            DisableLine(0);
            Lines[tmpLineNo[currentLine]].SetActive(true);
            currentLine++;
            // One at a time, each step schedules the next only while GLOBAL.freeSpin is zero.
            if (GLOBAL.freeSpin == 0)
            {
                StartCoroutine("WaitForSomeTime");
            }
        }
        else {
            EnableAllLines();
            currentLine = 0;
            StartCoroutine("WaitForSomeTime");
        }
    }

}

/*
 * Shows the help canvas only in the help scene state, and then each frame writes the page counter
 * and places the two description blocks and three group entries for the current help page. Page 1
 * keeps the first description at x=0 and pushes the other four elements out to x=500. Page 2 does
 * the reverse, so the two pages swap which content is visible. A page number other than 1 or 2
 * leaves the positions as they were last set.
 */
using UnityEngine;
using UnityEngine.UI;

public class COHelp : MonoBehaviour {
	Canvas ca;
	
	//must editor
	
    public GameObject pageIdObj;
    Text pageIdText;
    public GameObject[] descObj = new GameObject[2];
    public GameObject[] QQGroup = new GameObject[3];

	RectTransform[] RTDesc = new RectTransform[2];
	RectTransform[] RTQQGroup = new RectTransform[3];
	// Use this for initialization
	void Start () {
	    ca = this.GetComponent<Canvas>();
        // Both object arrays must be completely filled in the editor before Start runs.
        for (int i=1;i<=2;i++)
        {
            RTDesc[i-1] = descObj[i-1].GetComponent<RectTransform>();
        }
		for (int i=1;i<=3;i++)
        {
            RTQQGroup[i-1] = QQGroup[i-1].GetComponent<RectTransform>();
        }
        pageIdText = pageIdObj.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        if (GameStatus.currentSceneState == SceneState.help)
        {
            ca.enabled = true;
            // The counter shows the prefix followed by current/total, for example 2/2 on the last
            // of two pages.
            pageIdText.text = "页码：" + GameStatus.pageOfHelp + "/" + GameStatus.helpPageCount;
            if (GameStatus.pageOfHelp == 1)
            {
				RTDesc[0].localPosition = new Vector3(0,34,0);
                RTDesc[1].localPosition = new Vector3(500,179,0);
                RTQQGroup[0].localPosition = new Vector3(500,-24,0);
                RTQQGroup[1].localPosition = new Vector3(500,-124,0);
                RTQQGroup[2].localPosition = new Vector3(500,-229,0);
            }
            if (GameStatus.pageOfHelp == 2)
            {
                RTDesc[0].localPosition = new Vector3(500,34,0);
                RTDesc[1].localPosition = new Vector3(0,179,0);
                RTQQGroup[0].localPosition = new Vector3(0,-24,0);
                RTQQGroup[1].localPosition = new Vector3(0,-124,0);
                RTQQGroup[2].localPosition = new Vector3(0,-229,0);
            }
        }
        else
        {
            ca.enabled = false;
        }
	}
	
}

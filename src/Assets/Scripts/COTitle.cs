using UnityEngine;

public class COTitle : MonoBehaviour {
    Canvas ca;

    // Use this for initialization
    void Start () {
        ca = this.GetComponent<Canvas>();
    }

    // Update is called once per frame
    void Update () {
        if (GameStatus.currentSceneState == SceneState.title)
        {
            ca.enabled = true;
        }
        else
        {
            ca.enabled = false;
        }
    }
}

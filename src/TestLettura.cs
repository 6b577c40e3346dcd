using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the two MouseFineTuning axis values of Rewired player 0 on a Text component each frame.
/// </summary>
public class TestLettura : MonoBehaviour
{
    Rewired.Player rewiredPlayer;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The player is fetched only after the Rewired Input Manager object exists; until then
        // nothing is shown.
        if (rewiredPlayer == null && GameObject.Find("Rewired Input Manager"))
        {
            rewiredPlayer = Rewired.ReInput.players.GetPlayer(0);
        }
        if (rewiredPlayer == null)
        {
            return;
        }

        string MouseFineTuningA = rewiredPlayer.GetAxis("MouseFineTuningA").ToString();
        string MouseFineTuningB = rewiredPlayer.GetAxis("MouseFineTuningB").ToString();
        transform.GetComponent<Text>().text = MouseFineTuningA + "\n" + MouseFineTuningB;
    }
}

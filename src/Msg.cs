using UnityEngine;

/// <summary>
/// Modal message box. Opening it with PopMsg ends play by setting Player.bGameOver. Dismissing it
/// then either restarts the game or asks Play to return to the menu; showMsg only informs.
/// </summary>
public class Msg : MonoBehaviour
{
    public GameObject[] msgObjs;
    public UILabel msgLabel;
    public GUITexture okTexture;
    private bool bShowMsg;
    private int msgIndex;
    // Use this for initialization
    void Start()
    {

        // Callers pass the text and an action code: 1 means start game, 2 means go back, and any
        // other value only closes the box.
        Messenger<string, int>.AddListener("PopMsg", PopMsg);
        // Store and purchase messages use the same box; they leave play running and OK only closes.
        Messenger<string>.AddListener("showMsg", showMsg);
    }
    void Update()
    {
        if (bShowMsg)
        {
            if (GameData.hitGuiTexture(okTexture))
            {
                foreach (GameObject obj in msgObjs)
                {

                    obj.SetActiveRecursively(false);
                }
                bShowMsg = false;
                // When msgIndex is 1, "startGame" is broadcast before "updatePlayData", so the
                // labels read values after the game has been started.
                if (msgIndex == 1)
                {
                    Messenger.Broadcast("startGame");
                    Messenger.Broadcast("updatePlayData");
                }
                else if (msgIndex == 2)
                {
                    // Play.Update sees bBack while bGameOver is set and runs DoBack on the next
                    // frame.
                    Play.bBack = true;
                }
                Messenger.Broadcast("buttonClick");
            }
        }

    }
    void InvokeAds()
    {
        U3dCallAndroid.showAllAds();
    }
    //1.start game 2.go back
    public void PopMsg(string msg, int msgi)
    {
        // Bullets are saved and the game-over flag set before the box appears, so the mission
        // halts while the message is open.
        GameData.saveGunBullets();
        Player.bGameOver = true;
        showMsg(msg);
        msgIndex = msgi;
        // The ad is delayed by 1.5 seconds, so the box is already on screen when the ad is
        // requested.
        Invoke("InvokeAds", 1.5f);
    }
    public void showMsg(string msg)
    {
        msgIndex = 0;
        msgLabel.text = msg;
        bShowMsg = true;
        foreach (GameObject obj in msgObjs)
        {

            obj.SetActiveRecursively(true);
        }
    }

}

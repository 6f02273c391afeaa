/*
 * Owns the rider and bike models for the current session and relays lifecycle messages to them.
 * The rider is a fresh instance of playerPrefabArr[currentPlayerIndex] made by RenewPlayer. Bikes
 * are already placed in bikeModelsArr and are chosen by matching their tag to the bike id stored
 * in DalroraGameSettingScript. The first Update loads the saved player index and runs ResetGame,
 * which renews the rider and remounts the bike. PlayGame then starts both, and a little over 0.05
 * s later Update moves the rider onto playerMountPointTxf. Selection changes are written to
 * DalroraGameSettingScript before they are applied.
 */
using UnityEngine;

public class DalroraPlayerModelsMgrScript : MonoBehaviour
{
    public bool debug = false;
    public Transform playerMountPointTxf;
    public Transform BikeMountPointTxf;
    public Transform playerParentTxf;
    public Transform[] playerPrefabArr;
    public Transform[] bikeModelsArr;
    public Transform currentPlayerTxf;
    public Transform lastPlayerTxf;
    public int currentPlayerIndex = 0;
    public int currentBikeIndex = 0;
    public Transform currentBikeTxf;
    public bool isShielded = false;
    public Transform bikersModelRepositoryTxf;
    private float myTime = 0;
    private string currentBikeID = "bike_00";
    private bool init = false;
    private bool isPlayerInResetMode;
    private float time = 0;
    private bool repositionPlayerAgain = false;
    //================================================================
    public void Start()
    {
        if(debug)
            Debug.Log(this.name + " Start()");
        // Start mounts the bike before the first Update's ResetGame, so currentBikeTxf has been
        // chosen when ResetGame detaches it.
        RepositionBike();
    }
    //================================================================
    public void LateUpdate()
    {
        if (isPlayerInResetMode)
        {
            if (currentPlayerTxf != null)
            {
            }
        }
    }
    //================================================================
    void Update()
    {
        // Runs once on the first frame; the player index is loaded from settings before ResetGame
        // builds the rider from it.
        if (!init)
        {
            init = true;
            currentPlayerIndex =  DalroraGameSettingScript.GetCurrentPlayerIndex();
            this.ResetGame();
        }
        // Every 100 s of accumulated time in reset mode, the idle rider is sent InitPosition
        // again; PlayGame sets time back to 0.
        time += Time.deltaTime;
        if (time > 100)
        {
            time = 0;
            if (isPlayerInResetMode)
            {
                if (currentPlayerTxf != null)
                {
                    currentPlayerTxf.SendMessage("InitPosition");
                }
            }
        }

        if (repositionPlayerAgain)
        {
            myTime += Time.deltaTime;
            // The remount waits until more than 0.05 s have accumulated after PlayGame, then runs
            // once and clears the flag.
            if (myTime > 0.05f)
            {
                if(debug)
                    Debug.Log(this.name + " Repositioning Player Again..");
                RepositionPlayer();
                myTime = 0;
                repositionPlayerAgain = false;
            }
        }
    }
    //================================================================
    private void RenewPlayer()
    {
        if (currentPlayerTxf != null)
        {
            // Destroy takes effect at the end of the frame, so the old rider still exists while
            // the new one is set up.
            Destroy(currentPlayerTxf.gameObject);
        }


        // currentPlayerIndex must be a valid index into playerPrefabArr; the instance is created
        // at the world origin and then parented.
        currentPlayerTxf = (Transform)(Instantiate(playerPrefabArr[currentPlayerIndex], new Vector3(0,0,0), Quaternion.identity));
        currentPlayerTxf.parent = playerParentTxf;
        currentPlayerTxf.gameObject.SetActive(true);
        // Sent in order InitPosition, ResetGame, ResetPlayer, then SetParentAndPosition records
        // the pose under playerParentTxf.
        currentPlayerTxf.SendMessage("InitPosition");
        currentPlayerTxf.SendMessage("ResetGame");
        currentPlayerTxf.SendMessage("ResetPlayer");
        currentPlayerTxf.SendMessage("SetParentAndPosition",playerParentTxf);
    }
    //================================================================
    public void ResetGame()
    {

        if (debug)
            Debug.Log(this.name + " ResetGame()....");
        isPlayerInResetMode = true;
        RenewPlayer();
        // The bike is detached before its own reset messages and then remounted by RepositionBike.
        currentBikeTxf.parent = null;
        currentBikeTxf.SendMessage("InitPosition");
        currentBikeTxf.SendMessage("ResetGame");

        RepositionBike();
    }
    //================================================================
    public void PlayGame()
    {
        time = 0;
        if(debug)
            Debug.Log(this.name + " PlayGame()....");
        isPlayerInResetMode = false;
        // The rider is not remounted here; Update does it after the short delay, using
        // repositionPlayerAgain.
        repositionPlayerAgain = true;
        currentPlayerTxf.SendMessage("PlayGame");
        RepositionBike();
        currentBikeTxf.SendMessage("PlayGame");
    }
    //================================================================
    public void EndGame()
    {
        if(debug)
            Debug.Log(this.name + " EndGame()....");
        currentBikeTxf.SendMessage("EndGame");
    }
    //================================================================
    public void FinishGame()
    {
        if(debug)
            Debug.Log(this.name + " FinishGame()....");
        // Unlike the other relays here, FinishGame does not require a receiver on either model.
        currentBikeTxf.SendMessage("FinishGame",SendMessageOptions.DontRequireReceiver);
        currentPlayerTxf.SendMessage("FinishGame",SendMessageOptions.DontRequireReceiver);
    }
    //================================================================
    public void RevivePlayer()
    {
        if (debug)
            Debug.Log(this.name + " RevivePlayer()....");
        // RenewPlayer already sends these four messages; they reach the new rider a second time
        // before RevivePlayer goes to the rider and the bike.
        RenewPlayer();
        currentPlayerTxf.SendMessage("InitPosition");
        currentPlayerTxf.SendMessage("ResetGame");
        currentPlayerTxf.SendMessage("ResetPlayer");
        currentPlayerTxf.SendMessage("SetParentAndPosition", playerParentTxf);
        currentPlayerTxf.SendMessage("RevivePlayer");
        currentBikeTxf.SendMessage("RevivePlayer");

    }
    //================================================================
    public void StartShieldAutoPlay()
    {
        isShielded = true;
    }
    //================================================================
    public void EndShieldAutoPlay()
    {
        isShielded = false;
    }
    //================================================================
    public void FrontCollision(string side)
    {
        if(debug)
            Debug.Log(this.name + " FrontCollision() Side:" + side + " Shielded:" + isShielded);
    }
    //================================================================
    public void RepositionPlayer()
    {
        // Snaps the rider to the mount point with zero local offset and identity rotation.
        currentPlayerTxf.parent = playerMountPointTxf;
        currentPlayerTxf.localPosition = new Vector3(0, 0, 0);
        currentPlayerTxf.localRotation = new Quaternion(0, 0, 0, 1);
    }
    //================================================================
    private void RepositionBike()
    {

        currentBikeID = DalroraGameSettingScript.GetCurrentBikeId();
        // Every bike is deactivated and the last one with a matching tag becomes current; with no
        // match, currentBikeTxf keeps its previous value.
        for (int i = 0; i < bikeModelsArr.Length; i++)
        {
            if (bikeModelsArr[i].tag == currentBikeID)
            {
                currentBikeTxf = bikeModelsArr[i];
                if (debug)
                    Debug.Log(this.name + " Current Bike Selected.. is:" + currentBikeTxf);
            }
            bikeModelsArr[i].gameObject.SetActive(false);
        }
        currentBikeTxf.gameObject.SetActive(true);
        currentBikeTxf.parent = BikeMountPointTxf;
        currentBikeTxf.localPosition = new Vector3(0, 0, 0);
        currentBikeTxf.localRotation = new Quaternion(0, 0, 0, 1);
    }
    //================================================================
    public void SetDirectPlayAfterReset()
    {
        if(debug)
            Debug.Log(this.name + " SetDirectPlayAfterReset()....");
        // Needs a rider with DalroraPlayerAnimatorScript; the flag is read on that rider's next
        // InitPosition and ResetPlayer.
        currentPlayerTxf.GetComponent<DalroraPlayerAnimatorScript>().SetDirectPlayAfterReset();
    }
    //================================================================
    public void ChangePlayerModel(int playerIndex)
    {
        if(debug)
            Debug.Log(this.name + " ChangePlayerModel() PlayerIndex:" + playerIndex);
        
        currentPlayerIndex = playerIndex;
        DalroraGameSettingScript.SetCurrentPlayerIndex (currentPlayerIndex);
        // A rider change rebuilds the rider through ResetGame, which also remounts the bike.
        this.ResetGame();
    }
    //================================================================
    public void ChangeBikeModel(string BikeID)
    {
        if(debug)
            Debug.Log(this.name + " ChangeBikeModel() BikeID:" + BikeID);
        DalroraGameSettingScript.SetCurrentBikeId (BikeID);
        // The id is read back from settings rather than taken from the argument, so the stored
        // value decides the match.
        currentBikeID = DalroraGameSettingScript.GetCurrentBikeId();
        if(debug)
            Debug.Log(this.name + "ChangeBikeModel to BikeID:" + currentBikeID);

        // Unlike RepositionBike, this only switches which bike is active; it does not reparent or
        // move it.
        for (int i = 0; i < bikeModelsArr.Length; i++)
        {
            if (bikeModelsArr[i].tag == currentBikeID)
            {
                currentBikeTxf = bikeModelsArr[i];
                if(debug)
                    Debug.Log(this.name + " Current Bike Selected.. is:" + currentBikeTxf);


            }
            bikeModelsArr[i].gameObject.SetActive(false);
        }
        currentBikeTxf.gameObject.SetActive(true);
    }
    //================================================================
    public void RotateWheels(float speed)
    {
        // Skipped while no bike is selected; the bike must have a DalroraBikeAnimatorScript.
        if (currentBikeTxf != null)
        {
            currentBikeTxf.GetComponent<DalroraBikeAnimatorScript>().RotateWheels(speed);
        }
    }
}

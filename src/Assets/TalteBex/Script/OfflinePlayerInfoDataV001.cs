/*
 * Saves and restores the player's progress in PlayerInfo.xml under Application.persistentDataPath,
 * as a PlayerInfoContainer holding one PlayerInfoPropetry record. Load copies that record into
 * playerInfo, and Save copies playerInfo back out. Create writes a default record only when none
 * exists, while Reset always overwrites with defaults. Load and Save take the NetworkResult used
 * by NetworkControllerV001 and mark it Success before returning, so the queue can treat these
 * local operations like network calls.
 */
using TalteBex;
using System.IO;
using UnityEngine;

public class OfflinePlayerInfoDataV001 : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last instance to wake is the one exposed.
    /// </summary>
    private static OfflinePlayerInfoDataV001 _instance;
    public static OfflinePlayerInfoDataV001 instance { get { return _instance; } }
    public PlayerInfoV001 playerInfo;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Returns true when no record is stored. With no file, the one-slot array keeps its null
    /// entry, so slot 0 is null; with a file, the answer is whether its first record is null.
    /// </summary>
    public bool CheckNotHaveFile()
    {
        PlayerInfoPropetry playerinfopropetry = new PlayerInfoPropetry();
        PlayerInfoContainer playerinfocontainer = new PlayerInfoContainer();
        playerinfocontainer.playerInfoPropetry = new PlayerInfoPropetry[1];

        if (File.Exists(Path.Combine(Application.persistentDataPath, "PlayerInfo.xml")))
        {
            playerinfocontainer = PlayerInfoContainer.Load(Path.Combine(Application.persistentDataPath, "PlayerInfo.xml"));
            Debug.Log(Path.Combine(Application.persistentDataPath, "PlayerInfo.xml"));
        }
        playerinfopropetry = playerinfocontainer.playerInfoPropetry[0];

        if (playerinfopropetry == null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void Load(NetworkResult sendResult)
    {
        PlayerInfoPropetry playerinfopropetry = new PlayerInfoPropetry();
        PlayerInfoContainer playerinfocontainer = new PlayerInfoContainer();
        playerinfocontainer.playerInfoPropetry = new PlayerInfoPropetry[1];

        if (File.Exists(Path.Combine(Application.persistentDataPath, "PlayerInfo.xml")))
        {
            playerinfocontainer = PlayerInfoContainer.Load(Path.Combine(Application.persistentDataPath, "PlayerInfo.xml"));
            Debug.Log(Path.Combine(Application.persistentDataPath, "PlayerInfo.xml"));
        }
        playerinfopropetry = playerinfocontainer.playerInfoPropetry[0];

        // With no file the record is null, so playerInfo keeps its current values, yet the refresh
        // calls below still run and Success is still reported.
        if (playerinfopropetry != null)
        {
            playerInfo.exp = playerinfopropetry.exp;
            playerInfo.hpPlus = playerinfopropetry.hpPlus;
            playerInfo.atkPlus = playerinfopropetry.atkPlus;
            playerInfo.defPlus = playerinfopropetry.defPlus;

            // Only four skill levels and the first item ID are stored, so other entries in those
            // arrays keep whatever they held.
            playerInfo.skillLevel[0] = playerinfopropetry.haveskillid0;
            playerInfo.skillLevel[1] = playerinfopropetry.haveskillid1;
            playerInfo.skillLevel[2] = playerinfopropetry.haveskillid2;
            playerInfo.skillLevel[3] = playerinfopropetry.haveskillid3;

            playerInfo.haveItemID[0] = playerinfopropetry.haveitemid0;

            playerInfo.gold = playerinfopropetry.gold;
            playerInfo.orb = playerinfopropetry.orb;

            playerInfo.unlockStage = playerinfopropetry.unlockStage;
            // clearStage is kept one below the unlocked stage: unlockStage 3 gives clearStage 2,
            // and the default -1 gives -2.
            SystemSetingV001.clearStage = playerinfopropetry.unlockStage - 1;

            playerInfo.language = playerinfopropetry.language;

            playerInfo.haveCard = playerinfopropetry.havecard;
        }

        playerInfo.GetAllCardStatus();
        playerInfo.RefreshValue();

        sendResult.Success();
    }

    public void Save(NetworkResult sendResult)
    {
        // A new container is built on each save, so what is written is exactly one record, the
        // current player state.
        PlayerInfoPropetry playerinfopropetry = new PlayerInfoPropetry();
        PlayerInfoContainer playerinfocontainer = new PlayerInfoContainer();
        playerinfocontainer.playerInfoPropetry = new PlayerInfoPropetry[1];

        playerinfopropetry.exp = playerInfo.exp;
        playerinfopropetry.hpPlus = playerInfo.hpPlus;
        playerinfopropetry.atkPlus = playerInfo.atkPlus;
        playerinfopropetry.defPlus = playerInfo.defPlus;

        playerinfopropetry.haveskillid0 = playerInfo.skillLevel[0];
        playerinfopropetry.haveskillid1 = playerInfo.skillLevel[1];
        playerinfopropetry.haveskillid2 = playerInfo.skillLevel[2];
        playerinfopropetry.haveskillid3 = playerInfo.skillLevel[3];

        playerinfopropetry.haveitemid0 = playerInfo.haveItemID[0];

        playerinfopropetry.gold = playerInfo.gold;
        playerinfopropetry.orb = playerInfo.orb;

        playerinfopropetry.unlockStage = playerInfo.unlockStage;

        playerinfopropetry.language = playerInfo.language;

        playerinfopropetry.havecard = playerInfo.haveCard;

        playerinfocontainer.playerInfoPropetry[0] = playerinfopropetry;
        playerinfocontainer.Save(Path.Combine(Application.persistentDataPath, "PlayerInfo.xml"));

        Debug.Log(Path.Combine(Application.persistentDataPath, "PlayerInfo.xml"));
        // sendResult may be null, so this can be called directly as well as from the network
        // queue.
        if (sendResult != null)
            sendResult.Success();
    }

    public void Create()
    {
        // Existing saves are never touched here; only a missing or null record triggers the
        // defaults.
        if (CheckNotHaveFile())
        {
            // Marks this as a first login on the backend helper before the default record is
            // written.
            ArcherParseHTTPRequest.instance.Firstlogin = true;

            PlayerInfoPropetry playerinfopropetry = new PlayerInfoPropetry();
            PlayerInfoContainer playerinfocontainer = new PlayerInfoContainer();
            playerinfocontainer.playerInfoPropetry = new PlayerInfoPropetry[1];

            playerinfopropetry.exp = 0;
            playerinfopropetry.hpPlus = 0;
            playerinfopropetry.atkPlus = 0;
            playerinfopropetry.defPlus = 0;

            // Defaults are skill levels 1, 1, 0, 0, item ID 5, 20000 gold, no orbs, unlockStage
            // -1, English and a 30-element card array of zeros. Reset writes the same values, so
            // change both together.
            playerinfopropetry.haveskillid0 = 1;
            playerinfopropetry.haveskillid1 = 1;
            playerinfopropetry.haveskillid2 = 0;
            playerinfopropetry.haveskillid3 = 0;

            playerinfopropetry.haveitemid0 = 5;

            playerinfopropetry.gold = 20000;
            playerinfopropetry.orb = 0;

            playerinfopropetry.unlockStage = -1;

            playerinfopropetry.language = "english";

            playerinfopropetry.havecard = new int[30];

            playerinfocontainer.playerInfoPropetry[0] = playerinfopropetry;
            playerinfocontainer.Save(Path.Combine(Application.persistentDataPath, "PlayerInfo.xml"));

            Debug.Log(Path.Combine(Application.persistentDataPath, "PlayerInfo.xml"));
        }
    }

    /// <summary>
    /// Unlike Create, this overwrites any existing save and leaves Firstlogin alone; playerInfo
    /// keeps its values until Load runs.
    /// </summary>
    public void Reset()
    {
        PlayerInfoPropetry playerinfopropetry = new PlayerInfoPropetry();
        PlayerInfoContainer playerinfocontainer = new PlayerInfoContainer();
        playerinfocontainer.playerInfoPropetry = new PlayerInfoPropetry[1];

        playerinfopropetry.exp = 0;
        playerinfopropetry.hpPlus = 0;
        playerinfopropetry.atkPlus = 0;
        playerinfopropetry.defPlus = 0;

        playerinfopropetry.haveskillid0 = 1;
        playerinfopropetry.haveskillid1 = 1;
        playerinfopropetry.haveskillid2 = 0;
        playerinfopropetry.haveskillid3 = 0;

        playerinfopropetry.haveitemid0 = 5;

        playerinfopropetry.gold = 20000;
        playerinfopropetry.orb = 0;

        playerinfopropetry.unlockStage = -1;

        playerinfopropetry.language = "english";

        playerinfopropetry.havecard = new int[30];

        playerinfocontainer.playerInfoPropetry[0] = playerinfopropetry;
        playerinfocontainer.Save(Path.Combine(Application.persistentDataPath, "PlayerInfo.xml"));

        Debug.Log(Path.Combine(Application.persistentDataPath, "PlayerInfo.xml"));
    }
}

/*
 * Keeps save-slot progress in PlayerPrefs using keys prefixed with the slot id. These cover carrot
 * totals, level index, unlocks, health, guide message index, per-area carrot and cabbage counts,
 * shop stock and one flag per collected carrot name. Carrot names picked up during play are held
 * in an in-memory buffer and flushed as flags only on WriteCarrotBuffer, which the level change
 * and SaveGameData call. Area arrays have three entries, so area ids must be 0 to 2.
 */
using UnityEngine;
public static class SaveData
{
    //File data

    public static int currFileID;

    public static int gameInitialized;

    /// <summary>
    /// Per-area carrot counts kept in memory. CollectCarrot increments them immediately, while
    /// PlayerPrefs only sees them on SaveGameData.
    /// </summary>
    public static int [] carrotsCollected;

    public static int[] cabbagesCollected; //saved by the area, used just for statistics page 

    /// <summary>
    /// Names of carrots collected since the last flush, at most 100. CollectCarrot requires
    /// initCarrotBuffer to have run first.
    /// </summary>
    public static string[] carrotNameBuffer;

    public static int carrotBufferIndex;

    /// <summary>
    /// Resets all in-memory progress to new-game values and clears the carrot flags of the current
    /// slot. The per-area counters in PlayerPrefs are not written here.
    /// </summary>
    public static void InitGameData() {

        //Stats

        CarrotCounter.currentCarrots = 0;

        //Game

        GameManager.currentIndex = 0;

        //PlayerUnlocks

        PlayerUnlocks.hasHighJump = false;
        PlayerUnlocks.hasSmack = false;
        PlayerUnlocks.hasCharge = false;

        //PlayerCombat

        PlayerCombat.maxHealth = 3;
        PlayerCombat.health = 3;

        //Progression

        GuideProgression.savedMessageIndex = 7;

        carrotsCollected = new int[3];
        for (int i = 0; i < carrotsCollected.Length; i++) {
            carrotsCollected[i] = 0;
        }

        cabbagesCollected = new int[3]; //reset cabbage data
        for(int i = 0; i < cabbagesCollected.Length; i++){
            cabbagesCollected[i] = 0;
        }
        for(int i = 0; i < carrotsCollected.Length; i++){
            // Clears flags for names "Carrot_2D (0)" through "Carrot_2D (99)" only; carrots with
            // any other name keep their flags.
            for(int c = 0; c < 100; c++){

                string carrotid = "Carrot_2D (" + c.ToString() + ")";

                ClearCarrot(currFileID,i,carrotid);
            }
        }

    }

    public static void SaveGameData()
    {
        int idx = currFileID;
        // A slot id of -1 means no slot was chosen, and nothing is written.
        if (idx == -1) {
            Debug.Log("File Save Error! (Start from title screen for saving to work)");
            return;
        }
        // Keys are the slot id followed by a field name, for example "1carrots" or "1area" for
        // slot 1.
        PlayerPrefs.SetInt(idx + "carrots", CarrotCounter.currentCarrots);
        PlayerPrefs.SetInt(idx + "area", GameManager.currentIndex);

        PlayerPrefs.SetInt(idx + "hasJump", PlayerUnlocks.hasHighJump ? 1 : 0);
        PlayerPrefs.SetInt(idx + "hasSmack", PlayerUnlocks.hasSmack ? 1 : 0);
        PlayerPrefs.SetInt(idx + "hasCharge", PlayerUnlocks.hasCharge ? 1 : 0);

        PlayerPrefs.SetInt(idx + "currentHealth", PlayerCombat.health);
        PlayerPrefs.SetInt(idx + "maxHealth", PlayerCombat.maxHealth);

        PlayerPrefs.SetInt(idx + "savedMessageIndex", GuideProgression.savedMessageIndex);

        if(carrotsCollected == null) {
            carrotsCollected = new int[3];
        }

        for (int i = 0; i < carrotsCollected.Length; i++) {
            // Per-area counters use keys like "1_0_carrots" for slot 1, area 0.
            PlayerPrefs.SetInt(idx + "_" + i.ToString() + "_" + "carrots", carrotsCollected[i]);
        }

        if(cabbagesCollected == null)
        {
            cabbagesCollected = new int[3];
        }

        for (int i = 0; i < 3; i++)
        {
            PlayerPrefs.SetInt(idx + "mapCabbages_" + i.ToString(), cabbagesCollected[i]);
        }

        int[] inven = ShopManager.getInventory();
        for (int i = 0; i < inven.Length; i++){
            PlayerPrefs.SetInt(idx + "shopStock_" + i.ToString(), inven[i]);
        }


        // Also flushes pending carrot names under the current level, so a mid-level save keeps
        // them.
        WriteCarrotBuffer(GameManager.currentIndex);

        Debug.Log("Game saved");

    }

    public static void LoadGameData(int index)
    {
        currFileID = index;

        // Missing keys read as 0, so loading a slot that was never written yields zero health and
        // no unlocks.
        CarrotCounter.currentCarrots = PlayerPrefs.GetInt(index + "carrots");
        GameManager.currentIndex = PlayerPrefs.GetInt(index + "area");

        PlayerUnlocks.hasHighJump = PlayerPrefs.GetInt(index + "hasJump") != 0;
        PlayerUnlocks.hasSmack = PlayerPrefs.GetInt(index + "hasSmack") != 0;
        PlayerUnlocks.hasCharge = PlayerPrefs.GetInt(index + "hasCharge") != 0;

        PlayerCombat.health = PlayerPrefs.GetInt(index + "currentHealth");
        PlayerCombat.maxHealth = PlayerPrefs.GetInt(index + "maxHealth");

        GuideProgression.savedMessageIndex = PlayerPrefs.GetInt(index + "savedMessageIndex");

        if(carrotsCollected == null) {
            carrotsCollected = new int[3];
        }

        for (int i = 0; i < carrotsCollected.Length; i++) {
            carrotsCollected[i] = PlayerPrefs.GetInt(index + "_" + i.ToString() + "_" + "carrots");
        }

        if (cabbagesCollected == null)
        {
            cabbagesCollected = new int[3];
        }

        for (int i = 0; i < 3; i++)
        {
            cabbagesCollected[i] = PlayerPrefs.GetInt(index + "mapCabbages_" + i.ToString());
        }
    }

    /// <summary>
    /// Writes new-game defaults for one slot directly into PlayerPrefs: health 3/3, message index 7
    /// and zeroed counters and flags. It also resets the in-memory cabbage counts but not the
    /// in-memory carrot counts.
    /// </summary>
    public static void DeleteGameData(int index)
    {
        PlayerPrefs.SetInt(index + "carrots", 0);
        PlayerPrefs.SetInt(index + "area", 0);

        PlayerPrefs.SetInt(index + "hasJump", 0);
        PlayerPrefs.SetInt(index + "hasSmack", 0);
        PlayerPrefs.SetInt(index + "hasCharge", 0);

        PlayerPrefs.SetInt(index + "currentHealth", 3);
        PlayerPrefs.SetInt(index + "maxHealth", 3);

        PlayerPrefs.SetInt(index + "savedMessageIndex", 7);

        if(carrotsCollected == null) {
            carrotsCollected = new int[3];
        }

        for (int i = 0; i < carrotsCollected.Length; i++) {
            PlayerPrefs.SetInt(index + "_" + i.ToString() + "_" + "carrots", 0);
        }

        for(int i = 0; i < carrotsCollected.Length; i++){
            for(int c = 0; c < 100; c++){

                string carrotid = "Carrot_2D (" + c.ToString() + ")";

                ClearCarrot(index,i,carrotid);
            }
        }

        cabbagesCollected = new int[3]; //reset cabbage data
        for(int i = 0; i < 3; i++){
            PlayerPrefs.SetInt(index + "mapCabbages_" + i.ToString(), 0);
        }


        for(int i = 0; i < 4; i++){
            // Four shop stock entries are cleared, matching keys "shopStock_0" to "shopStock_3".
            PlayerPrefs.SetInt(index + "shopStock_" + i, 0); //4 items in the shop - clear out this shop data
        }
    }

    public static void DeleteAllGameData()
    {
        // Removing every key, including "gameInitialized", means the next InitializeGameFiles
        // clears all three slots again.
        PlayerPrefs.DeleteAll();
        InitGameData();
    }


    public static bool CheckCarrotCollected(int areaid, string carrotName){

        // A carrot counts as collected only when its flag is exactly 1; the flag is read from the
        // current slot.
        return PlayerPrefs.GetInt(currFileID.ToString() + "_" + areaid.ToString() + "_" + carrotName) == 1;
    }

    public static void ClearCarrot(int fileid, int areaid, string carrotName){
        PlayerPrefs.SetInt(fileid.ToString() + "_" + areaid.ToString() + "_" + carrotName, 0);
    }

    public static void CollectCarrot(int areaid, string carrotName){
        
        if(carrotsCollected == null) { 
            carrotsCollected = new int[3];
        }

        // Names beyond the hundredth are not buffered, so they are not saved, but the area count
        // is still incremented.
        if (carrotBufferIndex < 100) {
            carrotNameBuffer[carrotBufferIndex] = carrotName;
            carrotBufferIndex++;
        }
        else Debug.Log("Too many carrots in map!");
        
        
        // An area id outside 0 to 2 throws, since the array has three entries.
        carrotsCollected[areaid]++;
    }

    public static void IncCabbage(int areaID) { //used to delay serialized save to disk
        if (cabbagesCollected == null) {
            cabbagesCollected = new int[3];
        }
        cabbagesCollected[areaID]++; //mark in game that the cabbage has been removed
    }

    public static int GetCurrMapCabbage(int areaID) {
        if (cabbagesCollected == null) {
            cabbagesCollected = new int[3];
        }
        return cabbagesCollected[areaID];
    }

    public static int GetCurrMapCarrots(int areaID) {
        if (carrotsCollected == null) {
            carrotsCollected = new int[3];
        }
        return carrotsCollected[areaID];
    }

    /// <summary>
    /// Reads from PlayerPrefs, not memory. For example, stored area counts 4, 2 and 0 give 6, and
    /// unsaved collections are not included.
    /// </summary>
    public static int GetGameTotalCarrots(int index) {
        int res = 0;
        for (int i = 0; i < 3; i++) {
            res += PlayerPrefs.GetInt(index + "_" + i.ToString() + "_" + "carrots");
        }
        return res;
    }

    public static void InitializeGameFiles()
    {
        // A missing key, as after DeleteAllGameData, means the files are cleared again.
        gameInitialized = PlayerPrefs.GetInt("gameInitialized", 0);

        // Runs only when the key is absent or 0, so existing slots are left alone on later
        // launches.
        if (gameInitialized == 0)
        {
            gameInitialized = 1;
            DeleteGameData(0);
            DeleteGameData(1);
            DeleteGameData(2);
            Debug.Log("First load, clearing all save files");
        }

        PlayerPrefs.SetInt("gameInitialized", gameInitialized);
    }

    public static void initCarrotBuffer() { //reset the current area - used in restart
        carrotNameBuffer = new string[100];
        carrotBufferIndex = 0;
    }
    /// <summary>
    /// Writes a flag of 1 for each buffered name under the current slot and the given area, then
    /// empties the buffer so the same names are not written twice.
    /// </summary>
    public static void WriteCarrotBuffer(int areaid) { //for serialized saving
        for(int i = 0; i < carrotBufferIndex; i++){
            string carrotName = carrotNameBuffer[i];
            PlayerPrefs.SetInt(currFileID + "_" + areaid.ToString() + "_" + carrotName, 1);
        }
        initCarrotBuffer();
    }
}

/*
 * Holds the game's catalog of characters, boards, tricks and locations, built in code by the
 * constructor, and stores each item's progress through EncryptedPlayerPrefs. LoadData lays saved
 * values over the built-in entries by matching saved ids, then sets the loaded flag. Save does
 * nothing until that flag is set, so defaults built by the constructor are not written over stored
 * progress before a load. Store prices come in from the Android billing result, are copied onto
 * locations and characters by iap_id, and then the UI screens are refreshed. The nested item
 * classes turn numeric levels into gameplay values through fixed lookup tables, adding one level
 * while GameState's performance boost timer is above zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Data
{
    /// <summary>
    /// Set true only at the end of LoadData and never cleared here; Save and LoadCloudData both
    /// return early while it is false.
    /// </summary>
    private bool loaded;
    /// <summary>
    /// Stored and restored by SaveCharacters and LoadCharacters under its own key, separate from
    /// the per-slot keys.
    /// </summary>
    public int selectedCharacterId;
    public int selectedBoardId;
    /// <summary>
    /// Holds a location id, not a list index; Board.GetMaxSpeed and GetAcceleration look it up with
    /// GetLocation to decide whether a board's location boost applies.
    /// </summary>
    public int selectedLocationId;
    public List<Character> characters = new List<Character>();
    public List<Trick> tricks = new List<Trick>();
    public List<Board> boards = new List<Board>();
    public List<Location> locations = new List<Location>();
    /// <summary>
    /// Filled only by InitLocalisedPrices, which appends and never clears, so entries from repeated
    /// calls pile up and InitPrices uses the first match for each id.
    /// </summary>
    public List<LocalizedPrice> localisedPrices = new List<LocalizedPrice>();

    /// <summary>
    /// Builds the default catalog so that every Load method has entries to overwrite; the Load
    /// methods only change fields on entries already in the lists and never add new ones.
    /// </summary>
    public Data()
    {
        loaded = false;
        InitCharacters();
        InitLocations();
        InitBoards();
        InitTricks();
    }

    /// <summary>
    /// Each Load method needs its list already built by the constructor or by ResetAll, because a
    /// saved slot only applies to an existing entry with the same id. loaded is still false when
    /// LoadCloudData runs here, so that call returns at its first check.
    /// </summary>
    public void LoadData()
    {
        LoadCharacters();
        LoadLocations();
        LoadBoards();
        LoadTricks();
        LoadCloudData();
        loaded = true;
    }

    /// <summary>
    /// Runs the cloud loaders only after a local load has finished and only when
    /// GameState.Instance.syncProgress is true.
    /// </summary>
    public void LoadCloudData()
    {
        if (!loaded || !GameState.Instance.syncProgress)
        {
            return;
        }
        LoadCharactersCloud();
        LoadLocationsCloud();
        LoadBoardsCloud();
        LoadTricksCloud();
    }

    /// <summary>
    /// Copies the id and price string of each billing product into localisedPrices in result order,
    /// then applies all collected prices through InitPrices.
    /// </summary>
    public void InitLocalisedPrices(List<SA.Android.Vending.Billing.AN_Product> _result)
    {
        using (List<SA.Android.Vending.Billing.AN_Product>.Enumerator enumerator = _result.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                SA.Android.Vending.Billing.AN_Product product = enumerator.Current;
                localisedPrices.Add(new LocalizedPrice(product.ProductId, product.Price));
            }
        }
        InitPrices();
    }

    /// <summary>
    /// For each location and then each character, takes the first LocalizedPrice whose inapp_id
    /// equals the item's iap_id. Items with no match keep their current price, which is "N/A" from
    /// the constructors. Boards and tricks have no price field and are not touched.
    /// </summary>
    public void InitPrices()
    {
        for (int i = 0; i < locations.Count; i++)
        {
            foreach (LocalizedPrice localizedPrice in localisedPrices)
            {
                if (locations[i].iap_id.Equals(localizedPrice.inapp_id))
                {
                    locations[i].price = localizedPrice.price;
                    break;
                }
            }
        }
        for (int j = 0; j < characters.Count; j++)
        {
            foreach (LocalizedPrice localizedPrice in localisedPrices)
            {
                if (characters[j].iap_id.Equals(localizedPrice.inapp_id))
                {
                    characters[j].price = localizedPrice.price;
                    break;
                }
            }
        }
        // The store screen is refreshed only while its GameObject is active. The map and character
        // screens are updated on every call.
        if (GameState.Instance.gameUI.UIStore.activeSelf)
        {
            GameState.Instance.gameUI.UIStore.GetComponent<UIStore>().RefreshPrices();
        }
        GameState.Instance.gameUI.UIMap.GetComponent<UIMap>().UpdateItemsInfo();
        GameState.Instance.gameUI.UICharacter.GetComponent<UICharacter>().UpdateItems(true);
    }

    /// <summary>
    /// Writes nothing until LoadData has run. Each item kind uses its own key prefix, so the order
    /// of the four calls does not affect the stored result.
    /// </summary>
    public void Save()
    {
        if (!loaded)
        {
            return;
        }
        SaveCharacters();
        SaveLocations();
        SaveTricks();
        SaveBoards();
    }

    /// <summary>
    /// Rebuilds all four lists from their defaults. It leaves the selected ids, the loaded flag and
    /// stored prefs unchanged, so a later Save writes these defaults over the stored progress.
    /// </summary>
    public void ResetAll()
    {
        characters.Clear();
        InitCharacters();
        locations.Clear();
        InitLocations();
        boards.Clear();
        InitBoards();
        tricks.Clear();
        InitTricks();
    }

    /// <summary>
    /// Changes only the in-memory flags; tricks are also switched to activated, so
    /// GetActiveTrickCount afterwards equals tricks.Count.
    /// </summary>
    public void UnlockAll()
    {
        for (int i = 0; i < characters.Count; i++)
        {
            characters[i].unlocked = true;
        }
        for (int j = 0; j < boards.Count; j++)
        {
            boards[j].unlocked = true;
        }
        for (int k = 0; k < locations.Count; k++)
        {
            locations[k].unlocked = true;
        }
        for (int l = 0; l < tricks.Count; l++)
        {
            tricks[l].unlocked = true;
            tricks[l].activated = true;
        }
    }

    /// <summary>
    /// The arguments are id, name, prefab, iap id, exclusive trick id, unlocked, rarity, technique
    /// and coincentration. Only id 0 starts unlocked. The last two values are starting levels that
    /// index the tables in GetScoreMultiplier and GetPickupDelay.
    /// </summary>
    public void InitCharacters()
    {
        characters.Add(new Character(0, "埃斯", "CharAce", "flipskater.iap.character01", 0, true, 0.1f, 0, 0));
        characters.Add(new Character(1, "威尔", "CharM02", "flipskater.iap.character02", 0, false, 0.1f, 1, 0));
        characters.Add(new Character(2, "萨娜", "CF_05", "flipskater.iap.character03", 0, false, 0.1f, 1, 0));
        characters.Add(new Character(3, "杰西卡", "Char_F00", "flipskater.iap.character05", 0, false, 0.1f, 0, 1));
        characters.Add(new Character(4, "马克", "Char_M03_HatFix", "flipskater.iap.character06", 0, false, 0.1f, 0, 0));
    }

    /// <summary>
    /// Keys are "ch" plus the list index plus a field name. The item's id is saved with each slot
    /// so that LoadCharacters can find the right entry by id rather than by position.
    /// </summary>
    public void SaveCharacters()
    {
        EncryptedPlayerPrefs.SetInt("selectedCharacterId", selectedCharacterId);
        for (int i = 0; i < characters.Count; i++)
        {
            EncryptedPlayerPrefs.SetInt("ch" + i + "id", characters[i].id);
            EncryptedPlayerPrefs.SetInt("ch" + i + "unlocked", (!characters[i].unlocked) ? 0 : 1);
            EncryptedPlayerPrefs.SetInt("ch" + i + "technique", characters[i].technique);
            EncryptedPlayerPrefs.SetInt("ch" + i + "coincentration", characters[i].coincentration);
            EncryptedPlayerPrefs.SetInt("ch" + i + "upgrades", characters[i].upgrades);
            EncryptedPlayerPrefs.SetInt("ch" + i + "trainingOn", (!characters[i].trainingOn) ? 0 : 1);
            EncryptedPlayerPrefs.SetInt("ch" + i + "trainedSkill", characters[i].trainedSkill);
            // The training time is written through GameState's timestamp helper, not as an int
            // pref, and is read back with ReadTimestamp using the same key.
            GameState.Instance.WriteTimestamp("ch" + i + "trainingTime", characters[i].trainingTime);
        }
    }

    /// <summary>
    /// For each slot index i, reads the stored id and copies that slot's fields onto the entry with
    /// the same id. For example, if slot 2 holds id 4, slot 2's values go to the character whose id
    /// is 4. Fields guarded by HasKey keep their current value when the key is missing.
    /// </summary>
    public void LoadCharacters()
    {
        selectedCharacterId = EncryptedPlayerPrefs.GetInt("selectedCharacterId", 0);
        for (int i = 0; i < characters.Count; i++)
        {
            // -1 marks a slot with no stored id; such slots are skipped by the check below.
            int savedId = -1;
            if (EncryptedPlayerPrefs.HasKey("ch" + i + "id"))
            {
                savedId = EncryptedPlayerPrefs.GetInt("ch" + i + "id", -1);
            }
            if (savedId >= 0)
            {
                for (int j = 0; j < characters.Count; j++)
                {
                    if (characters[j].id == savedId)
                    {
                        if (EncryptedPlayerPrefs.HasKey("ch" + i + "unlocked"))
                        {
                            characters[j].unlocked = (EncryptedPlayerPrefs.GetInt("ch" + i + "unlocked", 0) == 1);
                        }
                        if (EncryptedPlayerPrefs.HasKey("ch" + i + "technique"))
                        {
                            characters[j].technique = EncryptedPlayerPrefs.GetInt("ch" + i + "technique", 0);
                        }
                        if (EncryptedPlayerPrefs.HasKey("ch" + i + "coincentration"))
                        {
                            characters[j].coincentration = EncryptedPlayerPrefs.GetInt("ch" + i + "coincentration", 0);
                        }
                        if (EncryptedPlayerPrefs.HasKey("ch" + i + "upgrades"))
                        {
                            characters[j].upgrades = EncryptedPlayerPrefs.GetInt("ch" + i + "upgrades", 0);
                        }
                        // Unlike the fields above, the training fields are read without HasKey, so
                        // missing keys reset them to off, 0 and the current UTC time.
                        characters[j].trainingOn = (EncryptedPlayerPrefs.GetInt("ch" + i + "trainingOn", 0) == 1);
                        characters[j].trainedSkill = EncryptedPlayerPrefs.GetInt("ch" + i + "trainedSkill", 0);
                        characters[j].trainingTime = GameState.Instance.ReadTimestamp("ch" + i + "trainingTime", DateTime.UtcNow);
                        // Stops at the first entry with this id; ids in the list are unique, so
                        // later entries are not checked.
                        break;
                    }
                }
            }
        }
    }

    public void LoadCharactersCloud()
    {
    }

    /// <summary>
    /// Linear search by store product id; returns null when no character has that iap_id.
    /// </summary>
    public Character GetCharacter(string _iap_id)
    {
        for (int i = 0; i < characters.Count; i++)
        {
            if (characters[i].iap_id.Equals(_iap_id))
            {
                return characters[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Linear search by numeric id; returns null when no character has that id.
    /// </summary>
    public Character GetCharacter(int _id)
    {
        for (int i = 0; i < characters.Count; i++)
        {
            if (characters[i].id == _id)
            {
                return characters[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the id itself for ids 0 to 4 and 0 for any other value, including negative ones.
    /// </summary>
    public int GetCharacterAnimLayer(int _id)
    {
        if (_id == 0)
        {
            return 0;
        }
        if (_id == 1)
        {
            return 1;
        }
        if (_id == 2)
        {
            return 2;
        }
        if (_id == 3)
        {
            return 3;
        }
        if (_id == 4)
        {
            return 4;
        }
        return 0;
    }

    public int GetLockedCharacterCount()
    {
        int count = 0;
        for (int i = 0; i < characters.Count; i++)
        {
            if (!characters[i].unlocked)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Picks uniformly among locked characters. Unity's integer Random.Range excludes its upper
    /// bound, so target falls in 0 to lockedCount-1. The loop then walks the list, counting only
    /// locked entries. For example, unlocked flags [T,F,T,F,F] give three locked characters; target
    /// 1 returns the second locked one, at list index 3. With nothing locked, Range(0,0) returns 0,
    /// no entry matches and the result is null.
    /// </summary>
    public string GetRandomLockedCharacter()
    {
        int target = UnityEngine.Random.Range(0, GetLockedCharacterCount());
        int index = 0;
        for (int i = 0; i < characters.Count; i++)
        {
            if (!characters[i].unlocked)
            {
                if (index == target)
                {
                    return characters[i].iap_id;
                }
                index++;
            }
        }
        return null;
    }

    /// <summary>
    /// The arguments are id, name, prefab, iap id, exclusive location id, location height boost,
    /// location acceleration boost, unlocked, rarity, type, height, acceleration and spin. Only
    /// board 0 starts unlocked. Its exclusive location of -1 matches none of the location ids 0 to
    /// 4, so it never gets a location boost.
    /// </summary>
    public void InitBoards()
    {
        boards.Add(new Board(0, "标准", "Board01", "flipskater.iap.board01", -1, 0, 0, true, 0.1f, Board.Type.Standard, 0, 1, Board.Spin.Normal));
        boards.Add(new Board(1, "燕尾服", "Board02", "flipskater.iap.board02", 0, 1, 0, false, 0.1f, Board.Type.Standard, 1, 1, Board.Spin.VeryLow));
        boards.Add(new Board(2, "涂鸦", "Board03", "flipskater.iap.board03", 0, 0, 1, false, 0.1f, Board.Type.Standard, 2, 1, Board.Spin.VeryLow));
        boards.Add(new Board(3, "和平", "Board04", "flipskater.iap.board04", 1, 1, 0, false, 0.1f, Board.Type.Standard, 1, 2, Board.Spin.VeryLow));
        boards.Add(new Board(4, "斑马纹", "Board05", "flipskater.iap.board05", 1, 0, 1, false, 0.1f, Board.Type.Standard, 1, 0, Board.Spin.Low));
        boards.Add(new Board(5, "碧玉", "Board06", "flipskater.iap.board06", 2, 1, 0, false, 0.1f, Board.Type.Standard, 3, 0, Board.Spin.Low));
        boards.Add(new Board(6, "汉堡", "Board07", "flipskater.iap.board07", 2, 0, 1, false, 0.1f, Board.Type.Standard, 2, 1, Board.Spin.Low));
        boards.Add(new Board(7, "神秘", "Board08", "flipskater.iap.board08", 3, 1, 0, false, 0.1f, Board.Type.Standard, 3, 0, Board.Spin.Low));
        boards.Add(new Board(8, "彩虹", "Board09", "flipskater.iap.board09", 3, 0, 1, false, 0.1f, Board.Type.Standard, 2, 0, Board.Spin.Low));
        boards.Add(new Board(9, "日落", "Board10", "flipskater.iap.board10", 4, 1, 0, false, 0.1f, Board.Type.Standard, 0, 2, Board.Spin.Normal));
        boards.Add(new Board(10, "凌动", "Board11", "flipskater.iap.board11", 4, 0, 1, false, 0.1f, Board.Type.Standard, 1, 2, Board.Spin.Normal));
        boards.Add(new Board(12, "彩虹", "Board13", "flipskater.iap.board13", 5, 0, 1, false, 0.1f, Board.Type.Standard, 2, 1, Board.Spin.High));
        boards.Add(new Board(13, "极光", "Board14", "flipskater.iap.board14", 6, 1, 1, false, 0.1f, Board.Type.Pro, 4, 3, Board.Spin.VeryLow));
        boards.Add(new Board(14, "狼", "Board15", "flipskater.iap.board15", 5, 0, 2, false, 0.1f, Board.Type.Pro, 2, 5, Board.Spin.Low));
        boards.Add(new Board(15, "宇宙", "Board16", "flipskater.iap.board16", 1, 2, 0, false, 0.1f, Board.Type.Pro, 3, 3, Board.Spin.Normal));
        boards.Add(new Board(16, "战士", "Board17", "flipskater.iap.board17", 4, 1, 1, false, 0.1f, Board.Type.Pro, 3, 2, Board.Spin.Normal));
        boards.Add(new Board(17, "像素画", "Board18", "flipskater.iap.board18", 3, 1, 1, false, 0.1f, Board.Type.Pro, 4, 2, Board.Spin.High));
        boards.Add(new Board(18, "岩浆", "Board19", "flipskater.iap.board19", 7, 0, 0, false, 0.1f, Board.Type.Pro, 5, 2, Board.Spin.VeryHigh));
        boards.Add(new Board(19, "外星人", "Board20", "flipskater.iap.board20", 0, 1, 2, false, 0.1f, Board.Type.Champion, 5, 4, Board.Spin.High));
        boards.Add(new Board(20, "中子", "Board21", "flipskater.iap.board21", 2, 3, 0, false, 0.1f, Board.Type.Champion, 6, 5, Board.Spin.High));
        boards.Add(new Board(21, "钻石", "Board22", "flipskater.iap.board22", 4, 2, 1, false, 0.1f, Board.Type.Champion, 7, 3, Board.Spin.VeryHigh));
        boards.Add(new Board(22, "头骨", "Board23", "flipskater.iap.board23", 7, 0, 3, false, 0.1f, Board.Type.Champion, 4, 6, Board.Spin.VeryHigh));
        boards.Add(new Board(23, "侍魂", "Board24", "flipskater.iap.board24", 3, 2, 2, false, 0.1f, Board.Type.Legend, 7, 8, Board.Spin.VeryHigh));
        boards.Add(new Board(24, "热狗", "Board25", "flipskater.iap.board25", 5, 1, 3, false, 0.1f, Board.Type.Legend, 10, 5, Board.Spin.VeryHigh));
    }

    /// <summary>
    /// Uses the same slot scheme as SaveCharacters with the "bo" prefix, and also saves the
    /// duplicate count.
    /// </summary>
    public void SaveBoards()
    {
        EncryptedPlayerPrefs.SetInt("selectedBoardId", selectedBoardId);
        for (int i = 0; i < boards.Count; i++)
        {
            EncryptedPlayerPrefs.SetInt("bo" + i + "id", boards[i].id);
            EncryptedPlayerPrefs.SetInt("bo" + i + "unlocked", (!boards[i].unlocked) ? 0 : 1);
            EncryptedPlayerPrefs.SetInt("bo" + i + "height", boards[i].height);
            EncryptedPlayerPrefs.SetInt("bo" + i + "acceleration", boards[i].acceleration);
            EncryptedPlayerPrefs.SetInt("bo" + i + "upgrades", boards[i].upgrades);
            EncryptedPlayerPrefs.SetInt("bo" + i + "duplicates", boards[i].duplicates);
            EncryptedPlayerPrefs.SetInt("bo" + i + "trainingOn", (!boards[i].trainingOn) ? 0 : 1);
            EncryptedPlayerPrefs.SetInt("bo" + i + "trainedSkill", boards[i].trainedSkill);
            GameState.Instance.WriteTimestamp("bo" + i + "trainingTime", boards[i].trainingTime);
        }
    }

    /// <summary>
    /// Same id-matching overlay as LoadCharacters, but it scans eight slot indexes past the current
    /// list length. Stored slots beyond boards.Count are still read and applied by id, and missing
    /// slots have no id key, so they are skipped.
    /// </summary>
    public void LoadBoards()
    {
        selectedBoardId = EncryptedPlayerPrefs.GetInt("selectedBoardId", 0);
        for (int i = 0; i < boards.Count + 8; i++)
        {
            int savedId = -1;
            if (EncryptedPlayerPrefs.HasKey("bo" + i + "id"))
            {
                savedId = EncryptedPlayerPrefs.GetInt("bo" + i + "id", -1);
            }
            if (savedId >= 0)
            {
                for (int j = 0; j < boards.Count; j++)
                {
                    if (boards[j].id == savedId)
                    {
                        if (EncryptedPlayerPrefs.HasKey("bo" + i + "unlocked"))
                        {
                            boards[j].unlocked = (EncryptedPlayerPrefs.GetInt("bo" + i + "unlocked", 0) == 1);
                        }
                        if (EncryptedPlayerPrefs.HasKey("bo" + i + "height"))
                        {
                            boards[j].height = EncryptedPlayerPrefs.GetInt("bo" + i + "height", 0);
                        }
                        if (EncryptedPlayerPrefs.HasKey("bo" + i + "acceleration"))
                        {
                            boards[j].acceleration = EncryptedPlayerPrefs.GetInt("bo" + i + "acceleration", 0);
                        }
                        if (EncryptedPlayerPrefs.HasKey("bo" + i + "upgrades"))
                        {
                            boards[j].upgrades = EncryptedPlayerPrefs.GetInt("bo" + i + "upgrades", 0);
                        }
                        if (EncryptedPlayerPrefs.HasKey("bo" + i + "duplicates"))
                        {
                            boards[j].duplicates = EncryptedPlayerPrefs.GetInt("bo" + i + "duplicates", 0);
                        }
                        // As with characters, the training state is read without HasKey and falls
                        // back to off, 0 and the current UTC time.
                        boards[j].trainingOn = (EncryptedPlayerPrefs.GetInt("bo" + i + "trainingOn", 0) == 1);
                        boards[j].trainedSkill = EncryptedPlayerPrefs.GetInt("bo" + i + "trainedSkill", 0);
                        boards[j].trainingTime = GameState.Instance.ReadTimestamp("bo" + i + "trainingTime", DateTime.UtcNow);
                        break;
                    }
                }
            }
        }
    }

    public void LoadBoardsCloud()
    {
    }

    /// <summary>
    /// Returns the board whose iap_id matches, or null if none does.
    /// </summary>
    public Board GetBoard(string _iap_id)
    {
        for (int i = 0; i < boards.Count; i++)
        {
            if (boards[i].iap_id.Equals(_iap_id))
            {
                return boards[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the board whose id matches, or null if none does.
    /// </summary>
    public Board GetBoard(int _id)
    {
        for (int i = 0; i < boards.Count; i++)
        {
            if (boards[i].id == _id)
            {
                return boards[i];
            }
        }
        return null;
    }

    public int GetLockedBoardCount()
    {
        int count = 0;
        for (int i = 0; i < boards.Count; i++)
        {
            if (!boards[i].unlocked)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Counts boards that are both locked and of the given tier.
    /// </summary>
    public int GetLockedBoardCount(Board.Type _type)
    {
        int count = 0;
        for (int i = 0; i < boards.Count; i++)
        {
            if (!boards[i].unlocked && boards[i].type == _type)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Counts every board of the given tier, locked or not. With the built-in list this gives 12
    /// Standard, 6 Pro, 4 Champion and 2 Legend.
    /// </summary>
    public int GetBoardTypeCount(Board.Type _type)
    {
        int count = 0;
        for (int i = 0; i < boards.Count; i++)
        {
            if (boards[i].type == _type)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// First picks a tier from one Random.value in the range 0 to 1: up to 0.66 gives Standard,
    /// above that up to 0.91 gives Pro, up to 0.98 gives Champion, and the rest gives Legend. That
    /// is about 66%, 25%, 7% and 2%. It then picks uniformly within the tier, regardless of lock
    /// state. For example, 0.95 selects Champion; of its four boards, target 2 returns the third in
    /// list order, id 21.
    /// </summary>
    public string GetRandomBoard()
    {
        float value = UnityEngine.Random.value;
        Board.Type type = Board.Type.Standard;
        if (value <= 0.66f)
        {
            type = Board.Type.Standard;
        }
        else if (value > 0.66f && value <= 0.91f)
        {
            type = Board.Type.Pro;
        }
        else if (value > 0.91f && value <= 0.98f)
        {
            type = Board.Type.Champion;
        }
        else if (value > 0.98f && value <= 1f)
        {
            type = Board.Type.Legend;
        }
        // The upper bound is excluded, so target is a valid position among the boards of this
        // tier; if the tier had no boards, the loop would find nothing and return null.
        int target = UnityEngine.Random.Range(0, GetBoardTypeCount(type));
        int index = 0;
        for (int i = 0; i < boards.Count; i++)
        {
            if (boards[i].type == type)
            {
                if (index == target)
                {
                    return boards[i].iap_id;
                }
                index++;
            }
        }
        return null;
    }

    /// <summary>
    /// The arguments are id, name, iap id, difficulty, type, points, character id, unlocked,
    /// rarity, icon name and mecanim id. Difficulty 0 to 2 indexes GetDifficultyString's three
    /// entries, and every type here is 0. Only trick 0 starts unlocked, and therefore activated.
    /// </summary>
    public void InitTricks()
    {
        tricks.Add(new Trick(0, "外跳转", "flipskater.iap.trick01", 0, 0, 100, 0, true, 0.1f, "FrontsideAir", 0));
        tricks.Add(new Trick(1, "倒滑", "flipskater.iap.trick02", 0, 0, 100, 0, false, 0.1f, "MethodAir", 1));
        tricks.Add(new Trick(2, "后挡板", "flipskater.iap.trick03", 0, 0, 100, 0, false, 0.1f, "TailGrab", 2));
        tricks.Add(new Trick(3, "左手抓滑行", "flipskater.iap.trick04", 1, 0, 150, 0, false, 0.1f, "NoseGrab", 3));
        tricks.Add(new Trick(4, "前倾", "flipskater.iap.trick05", 1, 0, 150, 0, false, 0.1f, "RocketAir", 4));
        tricks.Add(new Trick(5, "跳跃", "flipskater.iap.trick06", 2, 0, 200, 0, false, 0.1f, "ChristAir", 5));
    }

    /// <summary>
    /// Tricks have no selected id; only the unlocked and activated flags are kept per slot, along
    /// with the id used for matching.
    /// </summary>
    public void SaveTricks()
    {
        for (int i = 0; i < tricks.Count; i++)
        {
            EncryptedPlayerPrefs.SetInt("tr" + i + "id", tricks[i].id);
            EncryptedPlayerPrefs.SetInt("tr" + i + "unlocked", (!tricks[i].unlocked) ? 0 : 1);
            EncryptedPlayerPrefs.SetInt("tr" + i + "activated", (!tricks[i].activated) ? 0 : 1);
        }
    }

    /// <summary>
    /// Same id-matching overlay as the other loaders. When a slot has no activated key, the loop
    /// breaks early and the trick keeps its current activated value, which starts equal to its
    /// initial unlocked flag.
    /// </summary>
    public void LoadTricks()
    {
        for (int i = 0; i < tricks.Count; i++)
        {
            int savedId = -1;
            if (EncryptedPlayerPrefs.HasKey("tr" + i + "id"))
            {
                savedId = EncryptedPlayerPrefs.GetInt("tr" + i + "id", -1);
            }
            if (savedId >= 0)
            {
                for (int j = 0; j < tricks.Count; j++)
                {
                    if (tricks[j].id == savedId)
                    {
                        if (EncryptedPlayerPrefs.HasKey("tr" + i + "unlocked"))
                        {
                            tricks[j].unlocked = (EncryptedPlayerPrefs.GetInt("tr" + i + "unlocked", 0) == 1);
                        }
                        if (!EncryptedPlayerPrefs.HasKey("tr" + i + "activated"))
                        {
                            break;
                        }
                        tricks[j].activated = (EncryptedPlayerPrefs.GetInt("tr" + i + "activated", 0) == 1);
                        break;
                    }
                }
            }
        }
    }

    public void LoadTricksCloud()
    {
    }

    public Trick GetTrick(string _iap_id)
    {
        for (int i = 0; i < tricks.Count; i++)
        {
            if (tricks[i].iap_id.Equals(_iap_id))
            {
                return tricks[i];
            }
        }
        return null;
    }

    public int GetLockedTrickCount()
    {
        int count = 0;
        for (int i = 0; i < tricks.Count; i++)
        {
            if (!tricks[i].unlocked)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Counts unlocked tricks whether or not they are activated; for any list, locked plus unlocked
    /// equals tricks.Count.
    /// </summary>
    public int GetUnlockedTrickCount()
    {
        int count = 0;
        for (int i = 0; i < tricks.Count; i++)
        {
            if (tricks[i].unlocked)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// A trick counts only if it is unlocked and activated, so an activated trick that is still
    /// locked does not count.
    /// </summary>
    public int GetActiveTrickCount()
    {
        int count = 0;
        for (int i = 0; i < tricks.Count; i++)
        {
            if (tricks[i].unlocked && tricks[i].activated)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Uses the same uniform pick over locked entries as GetRandomLockedCharacter, returning the
    /// iap_id or null when no trick is locked.
    /// </summary>
    public string GetRandomLockedTrick()
    {
        int target = UnityEngine.Random.Range(0, GetLockedTrickCount());
        int index = 0;
        for (int i = 0; i < tricks.Count; i++)
        {
            if (!tricks[i].unlocked)
            {
                if (index == target)
                {
                    return tricks[i].iap_id;
                }
                index++;
            }
        }
        return null;
    }

    /// <summary>
    /// The list order is not id order: id 1 is fourth. The list position sets the "lo" slot index
    /// used when saving and the order InitPrices and GetRandomLockedLocation walk. Lookups by id do
    /// not depend on it. Only id 0 starts unlocked.
    /// </summary>
    public void InitLocations()
    {
        locations.Add(new Location(0, "迈阿密", "LosAngelesHolder", "flipskater.iap.location01", true, 0.1f));
        locations.Add(new Location(2, "科帕卡巴纳", "RioDeJaneiroHolder", "flipskater.iap.location03", false, 0.1f));
        locations.Add(new Location(3, "里斯本", "LisbonHolder", "flipskater.iap.location04", false, 0.1f));
        locations.Add(new Location(1, "贝加尔湖", "LakeBaikalHolder", "flipskater.iap.location02", false, 0.1f));
        locations.Add(new Location(4, "美国科罗拉多", "GCanyonHolder", "flipskater.iap.location05", false, 0.1f));
    }

    /// <summary>
    /// Saves the selected location and each slot's id, unlocked flag and stats; highestVert is the
    /// only value here stored as a float.
    /// </summary>
    public void SaveLocations()
    {
        EncryptedPlayerPrefs.SetInt("selectedLocationId", selectedLocationId);
        for (int i = 0; i < locations.Count; i++)
        {
            EncryptedPlayerPrefs.SetInt("lo" + i + "id", locations[i].id);
            EncryptedPlayerPrefs.SetInt("lo" + i + "unlocked", (!locations[i].unlocked) ? 0 : 1);
            EncryptedPlayerPrefs.SetInt("lo" + i + "highscore", locations[i].highscore);
            EncryptedPlayerPrefs.SetInt("lo" + i + "flips", locations[i].flips);
            EncryptedPlayerPrefs.SetFloat("lo" + i + "highestVert", locations[i].highestVert);
        }
    }

    /// <summary>
    /// Same id-matching overlay as LoadCharacters, with one difference: the unlocked flag is
    /// combined with OR, so a location unlocked by default or by earlier code stays unlocked even
    /// if the stored value is 0.
    /// </summary>
    public void LoadLocations()
    {
        selectedLocationId = EncryptedPlayerPrefs.GetInt("selectedLocationId", 0);
        for (int i = 0; i < locations.Count; i++)
        {
            int savedId = -1;
            if (EncryptedPlayerPrefs.HasKey("lo" + i + "id"))
            {
                savedId = EncryptedPlayerPrefs.GetInt("lo" + i + "id", -1);
            }
            if (savedId >= 0)
            {
                for (int j = 0; j < locations.Count; j++)
                {
                    if (locations[j].id == savedId)
                    {
                        if (EncryptedPlayerPrefs.HasKey("lo" + i + "unlocked"))
                        {
                            // For example, location 0 is built unlocked; a stored unlocked value
                            // of 0 gives true || false, so it stays unlocked.
                            locations[j].unlocked = (locations[j].unlocked || EncryptedPlayerPrefs.GetInt("lo" + i + "unlocked", 0) == 1);
                        }
                        if (EncryptedPlayerPrefs.HasKey("lo" + i + "highscore"))
                        {
                            locations[j].highscore = EncryptedPlayerPrefs.GetInt("lo" + i + "highscore", 0);
                        }
                        if (EncryptedPlayerPrefs.HasKey("lo" + i + "flips"))
                        {
                            locations[j].flips = EncryptedPlayerPrefs.GetInt("lo" + i + "flips", 0);
                        }
                        // A missing highestVert key leaves the current value, 0 from the
                        // constructor, in place.
                        if (!EncryptedPlayerPrefs.HasKey("lo" + i + "highestVert"))
                        {
                            break;
                        }
                        locations[j].highestVert = EncryptedPlayerPrefs.GetFloat("lo" + i + "highestVert", 0f);
                        break;
                    }
                }
            }
        }
    }

    public void LoadLocationsCloud()
    {
    }

    /// <summary>
    /// Returns the location whose iap_id matches, or null if none does.
    /// </summary>
    public Location GetLocation(string _iap_id)
    {
        for (int i = 0; i < locations.Count; i++)
        {
            if (locations[i].iap_id.Equals(_iap_id))
            {
                return locations[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the location with this id, or null if none does. Board.GetLocationBoostString relies
    /// on that null result for ids such as -1.
    /// </summary>
    public Location GetLocation(int _id)
    {
        for (int i = 0; i < locations.Count; i++)
        {
            if (locations[i].id == _id)
            {
                return locations[i];
            }
        }
        return null;
    }

    public int GetLockedLocationCount()
    {
        int count = 0;
        for (int i = 0; i < locations.Count; i++)
        {
            if (!locations[i].unlocked)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Uses the same uniform pick over locked entries as the other random pickers; the walk follows
    /// list order, not id order.
    /// </summary>
    public string GetRandomLockedLocation()
    {
        int target = UnityEngine.Random.Range(0, GetLockedLocationCount());
        int index = 0;
        for (int i = 0; i < locations.Count; i++)
        {
            if (!locations[i].unlocked)
            {
                if (index == target)
                {
                    return locations[i].iap_id;
                }
                index++;
            }
        }
        return null;
    }

    /// <summary>
    /// One playable character with its stat levels, training state and a display price filled in by
    /// InitPrices.
    /// </summary>
    public class Character
    {
        public int id;
        public string name;
        public string prefab_name;
        public string iap_id;
        public int technique;
        public int coincentration;
        public int exclusive_trick_id;
        public float rarity;
        public bool unlocked;
        public bool trainingOn;
        public DateTime trainingTime;
        public int trainedSkill;
        /// <summary>
        /// Display text only; "N/A" until InitPrices finds a store price for this iap_id.
        /// </summary>
        public string price;
        public int upgrades;

        public Character(int _id, string _name, string _prefab_name, string _iap_id, int _exclusive_trick_id, bool _unlocked, float _rarity, int _technique, int _coincentration)
        {
            id = _id;
            name = _name;
            prefab_name = _prefab_name;
            iap_id = _iap_id;
            exclusive_trick_id = _exclusive_trick_id;
            unlocked = _unlocked;
            rarity = _rarity;
            technique = _technique;
            coincentration = _coincentration;
            trainingOn = false;
            trainingTime = DateTime.UtcNow;
            trainedSkill = 0;
            price = "N/A";
            upgrades = 0;
        }

        /// <summary>
        /// Indexes a 15-entry table running from 3 down to 0.2 in steps of 0.2, using
        /// coincentration plus one while the performance boost timer is positive. The index is not
        /// clamped, so coincentration must stay at most 14 without the boost and 13 with it. For
        /// example, level 2 with the boost active gives index 3, which is 2.4.
        /// </summary>
        public float GetPickupDelay()
        {
            return new float[]
            {
                3f,
                2.8f,
                2.6f,
                2.4f,
                2.2f,
                2f,
                1.8f,
                1.6f,
                1.4f,
                1.2f,
                1f,
                0.8f,
                0.6f,
                0.4f,
                0.2f
            }[coincentration + ((GameState.Instance.performanceBoostTimer <= 0f) ? 0 : 1)];
        }

        /// <summary>
        /// Indexes a 13-entry table with technique plus one while the boost timer is positive.
        /// Steps are 0.2, except 2.2, 2.3 and 2.4, which step by 0.1. The index is not clamped, so
        /// technique must stay at most 12 without the boost. For example, technique 5 with the
        /// boost gives index 6, which is 2.2.
        /// </summary>
        public float GetScoreMultiplier()
        {
            return new float[]
            {
                1f,
                1.2f,
                1.4f,
                1.6f,
                1.8f,
                2f,
                2.2f,
                2.3f,
                2.4f,
                2.6f,
                2.8f,
                3f,
                3.2f
            }[technique + ((GameState.Instance.performanceBoostTimer <= 0f) ? 0 : 1)];
        }
    }

    /// <summary>
    /// One unlockable trick. activated starts equal to unlocked, and only LoadTricks and UnlockAll
    /// change it in this class.
    /// </summary>
    public class Trick
    {
        public int id;
        public string name;
        public string iap_id;
        public int type;
        public int difficulty;
        public int points;
        public int character_id;
        public float rarity;
        public bool unlocked;
        public string icon_name;
        public int mecanim_id;
        public bool activated;

        public Trick(int _id, string _name, string _iap_id, int _difficulty, int _type, int _points, int _character_id, bool _unlocked, float _rarity, string _icon_name, int _mecanim_id)
        {
            id = _id;
            name = _name;
            iap_id = _iap_id;
            character_id = _character_id;
            unlocked = _unlocked;
            rarity = _rarity;
            type = _type;
            difficulty = _difficulty;
            points = _points;
            icon_name = _icon_name;
            mecanim_id = _mecanim_id;
            activated = _unlocked;
        }

        /// <summary>
        /// difficulty must be 0, 1 or 2, since it directly indexes a three-entry array.
        /// </summary>
        public string GetDifficultyString()
        {
            return new string[]
            {
                "简单",
                "中等",
                "困难"
            }[difficulty];
        }

        /// <summary>
        /// type must be 0 or 1 to index the two-entry array.
        /// </summary>
        public string GetTypeString()
        {
            return new string[]
            {
                "一般",
                "特殊"
            }[type];
        }
    }

    /// <summary>
    /// A board with a tier, spin class, base height and acceleration levels, and an optional bonus
    /// that applies on one exclusive location.
    /// </summary>
    public class Board
    {
        public enum Spin
        {
            VeryLow,
            Low,
            Normal,
            High,
            VeryHigh
        }

        public enum Type
        {
            Standard,
            Pro,
            Champion,
            Legend
        }

        public int id;
        public string name;
        public string prefab_name;
        public string iap_id;
        public int height;
        public int acceleration;
        public bool trainingOn;
        public DateTime trainingTime;
        public int trainedSkill;
        public Data.Board.Spin spin;
        public Data.Board.Type type;
        public int exclusive_location_id;
        public int location_height_boost;
        public int location_acceleration_boost;
        public float rarity;
        public bool unlocked;
        public int duplicates;
        public int upgrades;

        public Board(int _id, string _name, string _prefab_name, string _iap_id, int _exclusive_location_id, int _location_height_boost, int _location_acceleration_boost, bool _unlocked, float _rarity, Data.Board.Type _type, int _height, int _acceleration, Data.Board.Spin _spin)
        {
            id = _id;
            name = _name;
            prefab_name = _prefab_name;
            iap_id = _iap_id;
            exclusive_location_id = _exclusive_location_id;
            location_height_boost = _location_height_boost;
            location_acceleration_boost = _location_acceleration_boost;
            unlocked = _unlocked;
            rarity = _rarity;
            spin = _spin;
            type = _type;
            height = _height;
            acceleration = _acceleration;
            trainingOn = false;
            trainingTime = DateTime.UtcNow;
            trainedSkill = 0;
            duplicates = 0;
            upgrades = 0;
        }

        /// <summary>
        /// Casts spin to its enum position, 0 to 4, which lines up with the five labels in
        /// declaration order.
        /// </summary>
        public string GetSpinString()
        {
            return new string[]
            {
                "Very Low",
                "Low",
                "Normal",
                "High",
                "Very High"
            }[(int)spin];
        }

        /// <summary>
        /// Returns the name of the board's exclusive location, or null when no location has that
        /// id, as for board 0 with -1.
        /// </summary>
        public string GetLocationBoostString()
        {
            Location location = GameState.Instance.data.GetLocation(exclusive_location_id);
            if (location == null)
            {
                return null;
            }
            return location.name;
        }

        /// <summary>
        /// Index is height, plus one while the boost timer is positive, plus location_height_boost
        /// when the selected location's id equals exclusive_location_id. The result is clamped to 0
        /// to 14. For example, board 5 has height 3, location 2 and boost 1; on location 2 with the
        /// timer running, 3+1+1 is 5, giving 17.5; elsewhere without it, index 3 gives 16.5.
        /// </summary>
        public float GetMaxSpeed()
        {
            float[] maxSpeeds = new float[]
            {
                15f,
                15.5f,
                16f,
                16.5f,
                17f,
                17.5f,
                18f,
                18.5f,
                19f,
                19.5f,
                20f,
                20.5f,
                21f,
                21.5f,
                22f
            };
            int boost = 0;
            // GetLocation returns null for an unknown selected id, so selectedLocationId is
            // expected to match one of the built-in locations.
            if (GameState.Instance.data.GetLocation(GameState.Instance.data.selectedLocationId).id == exclusive_location_id)
            {
                boost = location_height_boost;
            }
            return maxSpeeds[Mathf.Clamp(height + ((GameState.Instance.performanceBoostTimer <= 0f) ? 0 : 1) + boost, 0, maxSpeeds.Length - 1)];
        }

        /// <summary>
        /// Same index rule as GetMaxSpeed, using acceleration and location_acceleration_boost,
        /// clamped to the 16-entry table from 0.5 to 2.0. For example, board 6 has acceleration 1,
        /// location 2 and boost 1; on location 2 without the timer, 1+0+1 is 2, giving 0.7.
        /// </summary>
        public float GetAcceleration()
        {
            float[] accelerations = new float[]
            {
                0.5f,
                0.6f,
                0.7f,
                0.8f,
                0.9f,
                1f,
                1.1f,
                1.2f,
                1.3f,
                1.4f,
                1.5f,
                1.6f,
                1.7f,
                1.8f,
                1.9f,
                2f
            };
            int boost = 0;
            if (GameState.Instance.data.GetLocation(GameState.Instance.data.selectedLocationId).id == exclusive_location_id)
            {
                boost = location_acceleration_boost;
            }
            return accelerations[Mathf.Clamp(acceleration + ((GameState.Instance.performanceBoostTimer <= 0f) ? 0 : 1) + boost, 0, accelerations.Length - 1)];
        }
    }

    /// <summary>
    /// One playable location. The unlocked flag, highscore, flips and highestVert are stored per
    /// slot by SaveLocations, and price is display text filled in by InitPrices.
    /// </summary>
    public class Location
    {
        public int id;
        public string name;
        public string prefab_name;
        public string iap_id;
        public float rarity;
        public bool unlocked;
        public string price;
        public int highscore;
        public int flips;
        public float highestVert;

        public Location(int _id, string _name, string _prefab_name, string _iap_id, bool _unlocked, float _rarity)
        {
            id = _id;
            name = _name;
            prefab_name = _prefab_name;
            iap_id = _iap_id;
            unlocked = _unlocked;
            rarity = _rarity;
            price = "N/A";
            highscore = 0;
            flips = 0;
            highestVert = 0f;
        }
    }

    /// <summary>
    /// Pairs a store product id with its price string from the billing result; InitPrices matches
    /// inapp_id against each item's iap_id.
    /// </summary>
    public class LocalizedPrice
    {
        public string inapp_id;

        public string price;

        public LocalizedPrice(string _inapp_id, string _price)
        {
            inapp_id = _inapp_id;
            price = _price;
        }
    }
}

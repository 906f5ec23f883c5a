/*
 * Shows the reward popup for one prize and sets up how it looks, by prize type: a live 3D model
 * for boards, characters and tricks, an icon for locations, and a random coin grant. Show builds
 * the content and eases the panel in. Update keeps the model pinned in place, and Close destroys
 * the model. boardId and wasFree are saved by Show and read later by the button handlers, so Show
 * must run before any button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIPrizeDialogue : MonoBehaviour
{
	public GameObject background;
	public GameObject dialogue;
	public TextMeshProUGUI prizeNameText;
	public TextMeshProUGUI prizeTypeText;
	public TextMeshProUGUI exraInfoText;
	public GameObject buttonManage;
	public GameObject buttonUpgradeNow;
	public GameObject modelHolder;

	public GameObject contentHolder;
	public Image contentImage;

	public TextMeshProUGUI coinsText;
	public TextMeshProUGUI syncInfoText;
    /// <summary>
    /// Cached in Awake so that Show can reset the background colour and dialogue scale before each
    /// ease-in.
    /// </summary>
    private Color bgcolor;
    private Vector3 scale;
    /// <summary>
    /// Set only by Show for a skateboard that is not new. ButtonUpgradeNow opens whatever board was
    /// stored last.
    /// </summary>
    private int boardId;

    private bool wasFree;

    void Awake()
    {
        bgcolor = background.GetComponent<Image>().color;
        scale = dialogue.transform.localScale;

        OnChinesization();
    }

	/// <summary>
	/// If _prizeId is null, the text becomes an error message and no prize-type branch runs. The
	/// manage and upgrade buttons are left as a previous Show set them, and boardId is not updated.
	/// </summary>
	public void Show(prizeType _prizeType, string _prizeId, bool _isNew, bool _free)
	{
		syncInfoText.enabled = false;
        string prizeName = "Name", prizeTypeName = "Type";
        wasFree = _free;

        gameObject.SetActive(true);
        // Hides every content element first, so that only the branch for the given prize type
        // turns on its own view.
        contentHolder.SetActive(false);
		contentImage.enabled = false;
        prizeNameText.enabled = true;
        coinsText.gameObject.SetActive(false);

        if(_prizeId == null)
        {
            prizeNameText.text = string.Empty;
            prizeTypeText.text = "错误! 你没有获得奖品!";
        }
        else
        {
	        if(_prizeType == prizeType.Skateboard)
	        {
	            Data.Board boardData = GameState.Instance.data.GetBoard(_prizeId);
	            prizeName = boardData.name;
	            prizeTypeName = "滑板";


	            contentHolder.SetActive(true);
	            // Each model type uses its own holder offset: boards sit at y 90, characters at y
	            // -70 and tricks at y 0, all at z -200.
	            contentHolder.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 90, -200);

	            GameObject boardModel = (GameObject)Instantiate(Resources.Load(GameState.prefabsPath + boardData.prefab_name), modelHolder.transform, false);
	            boardModel.SetActive(true);
	            modelHolder.transform.localScale = Vector3.one * 400;
	            modelHolder.transform.rotation = Quaternion.Euler(-30, -310, 90);

	            // Passing true also includes inactive children, so the whole board hierarchy is
	            // moved to the UI layer.
	            foreach(Transform child in boardModel.GetComponentsInChildren<Transform>(true))
	            {
	                child.gameObject.layer = LayerMask.NameToLayer("UI");
	            }

	            // Kinematic bodies are not moved by physics, so the display model stays still
	            // instead of falling or colliding.
	            foreach(Rigidbody rb in boardModel.GetComponentsInChildren<Rigidbody>())
	            {
	                rb.isKinematic = true;
	            }
	        }
	        else if(_prizeType == prizeType.Character)
	        {
	            Data.Character characterData = GameState.Instance.data.GetCharacter(_prizeId);
	            prizeName = characterData.name;
	            prizeTypeName = "人物";

	            contentHolder.SetActive(true);
	            contentHolder.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -70, -200);

	            GameObject characterModel = (GameObject)Instantiate(Resources.Load(GameState.prefabsPath + characterData.prefab_name), modelHolder.transform, false);
	            characterModel.SetActive(true);
	            modelHolder.transform.localScale = Vector3.one * 175;
	            modelHolder.transform.rotation = Quaternion.Euler(5, 30, 5);
	            characterModel.GetComponent<GameCharacter>().SetRimLight(GameState.Instance.rimLightOn);
	            
	            Animator anim = characterModel.transform.GetComponentInChildren<Animator>();
	            // Sets the character's own animation layer to full weight before Idle plays, so
	            // the idle pose matches that character.
	            anim.SetLayerWeight(GameState.Instance.data.GetCharacterAnimLayer(characterData.id), 1);
	            anim.Play("Idle");

	            foreach(Transform child in characterModel.GetComponentsInChildren<Transform>(true))
	            {
	                child.gameObject.layer = LayerMask.NameToLayer("UI");

	                // DestroyImmediate removes the colliders in this same frame, before the model
	                // is drawn in the dialogue.
	                if(child.GetComponent<BoxCollider>()) DestroyImmediate(child.GetComponent<BoxCollider>());
	                if(child.GetComponent<SphereCollider>()) DestroyImmediate(child.GetComponent<SphereCollider>());
	                if(child.GetComponent<CapsuleCollider>()) DestroyImmediate(child.GetComponent<CapsuleCollider>());
	            }

	            foreach(Rigidbody rb in characterModel.GetComponentsInChildren<Rigidbody>())
	            {
	                rb.isKinematic = true;
	            }
	        }
	        else if(_prizeType == prizeType.Trick)
	        {
	            Data.Trick trickData = GameState.Instance.data.GetTrick(_prizeId);
	            prizeName = trickData.name;
	            prizeTypeName = "技巧";

	            contentHolder.SetActive(true);
	            contentHolder.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, -200);

	            // A trick has no model of its own, so it is shown on the currently selected
	            // character.
	            Data.Character characterData = GameState.Instance.data.GetCharacter(GameState.Instance.data.selectedCharacterId);
	            GameObject characterModel = (GameObject)Instantiate(Resources.Load(GameState.prefabsPath + characterData.prefab_name), modelHolder.transform, false);
	            characterModel.SetActive(true);
	            modelHolder.transform.localScale = Vector3.one * 175;
	            modelHolder.transform.rotation = Quaternion.Euler(5, 30, 5);
	            characterModel.GetComponent<GameCharacter>().SetRimLight(GameState.Instance.rimLightOn);
	            
	            Animator anim = characterModel.transform.GetComponentInChildren<Animator>();
	            // Switches to the tricks controller, selects the trick through the "trick" float,
	            // and sets speed to 0. This freezes the animator, so the trick shows as a still
	            // pose.
	            anim.runtimeAnimatorController = Resources.Load(GameState.animationControllerPath + "TricksAnimatorController") as RuntimeAnimatorController;
	            anim.SetLayerWeight(GameState.Instance.data.GetCharacterAnimLayer(GameState.Instance.data.GetCharacter(GameState.Instance.data.selectedCharacterId).id), 1);
	            anim.SetFloat("trick", trickData.mecanim_id);
	            anim.speed = 0;


	            foreach(Transform child in characterModel.GetComponentsInChildren<Transform>(true))
	            {
	                child.gameObject.layer = LayerMask.NameToLayer("UI");

	                if(child.GetComponent<BoxCollider>()) DestroyImmediate(child.GetComponent<BoxCollider>());
	                if(child.GetComponent<SphereCollider>()) DestroyImmediate(child.GetComponent<SphereCollider>());
	                if(child.GetComponent<CapsuleCollider>()) DestroyImmediate(child.GetComponent<CapsuleCollider>());
	            }

	            foreach(Rigidbody rb in characterModel.GetComponentsInChildren<Rigidbody>())
	            {
	                rb.isKinematic = true;
	            }
	        }
	        else if(_prizeType == prizeType.Location)
	        {
				Data.Location locationData = GameState.Instance.data.GetLocation(_prizeId);
	            prizeName = locationData.name;
	            prizeTypeName = "景点";

				contentImage.enabled = true;
				// The "00" format pads the id to two digits: id 3 loads "Location_icon_03" and id
				// 12 loads "Location_icon_12".
				contentImage.sprite = Resources.Load<Sprite>(GameState.locationIconsPath + "Location_icon_" + locationData.id.ToString("00"));
	        }
			else if(_prizeType == prizeType.Coins)
			{
				// The integer overload of Random.Range excludes its maximum, so the grant is 25 to
				// 75 coins. It is added to the balance right away, and the currency display is
				// refreshed.
				int coinsCount = Random.Range(25, 76);
				GameState.Instance.coinsCount += coinsCount;
				GameState.Instance.gameUI.UICurrency.GetComponent<UICurrency>().Refresh();


				prizeNameText.enabled = false;
				coinsText.gameObject.SetActive(true);
				coinsText.text = coinsCount.ToString();
				prizeTypeName = "金币";
			}

	        string additionalInfo = string.Empty;
	        // Only a skateboard that is already owned can offer an upgrade. If duplicates is
	        // greater than 0, Upgrade Now replaces the Manage button. For every other prize,
	        // Manage is shown.
	        if(_prizeType == prizeType.Skateboard && !_isNew)
	        {
	            Data.Board boardData = GameState.Instance.data.GetBoard(_prizeId);
	            boardId = boardData.id;
	            if(boardData.duplicates > 0)
	            {
	                additionalInfo = "通过升级你的滑板来提高技能!";
	                buttonManage.SetActive(false);
	                buttonUpgradeNow.SetActive(true);
	            }
	            else
	            {
	                additionalInfo = string.Empty;
	                buttonManage.SetActive(true);
	                buttonUpgradeNow.SetActive(false);
	            }
	        }
	        else
	        {
	            buttonManage.SetActive(true);
	            buttonUpgradeNow.SetActive(false);
	        }

	        prizeNameText.text = prizeName;
	        // Example: a new character gives "你获得了 新的 人物!". A prize that is not new leaves out the
	        // middle word.
	        prizeTypeText.text = "你获得了 " + (_isNew ? "新的 " : string.Empty) + prizeTypeName + "!";
	        exraInfoText.text = additionalInfo;
        }

        // Restores the cached colour and scale so each ease-in starts from the same state,
        // whatever was changed before.
        background.GetComponent<Image>().color = bgcolor;
        dialogue.transform.localScale = scale;
        StartCoroutine(GameState.Instance.EaseIn(dialogue, 0.3f));
    }

    void Update()
    {
        // Each frame, puts the first model back at the holder's origin, so only the holder's scale
        // and rotation decide where it sits.
        if(modelHolder.transform.childCount > 0 && modelHolder.transform.GetChild(0) != null)
        {
            modelHolder.transform.GetChild(0).gameObject.transform.localPosition = Vector3.zero;
        }
    }

    public void Close()
    {
        // Only child 0 is destroyed. This is the model that Show placed under modelHolder.
        if(modelHolder.transform.childCount > 0 && modelHolder.transform.GetChild(0) != null)
            DestroyImmediate(modelHolder.transform.GetChild(0).gameObject);

        gameObject.SetActive(false);
    }
	
	public void ButtonUpgradeNow()
	{
        // Each button handler schedules the same notification through GameState, but only when the
        // prize came from a free spin.
        if(wasFree)
        {
            GameState.Instance.SetUpNotification(0, 1440);
        }

        GameState.Instance.gameUI.UIBoard.GetComponent<UIBoard>().ViewBoard(boardId);
	}

    public void ButtonSpinAgain()
    {
        if(wasFree)
        {
            GameState.Instance.SetUpNotification(0, 1440);
        }
    }

    public void ButtonManage()
    {
        if(wasFree)
        {
            GameState.Instance.SetUpNotification(0, 1440);
        }
    }

    void OnChinesization()
    {
        // Sets fixed Chinese labels on child objects found by path. These paths must match the
        // prefab hierarchy, or Find returns null.
        transform.Find("SyncInfoText").GetComponent<TextMeshProUGUI>().text = "不要停止不前!";

        transform.Find("BgImage/HeaderText").GetComponent<TextMeshProUGUI>().text = "恭喜";
        transform.Find("BgImage/ButtonAgain/Text").GetComponent<TextMeshProUGUI>().text = "再抽一次";
        transform.Find("BgImage/ButtonUpgradeNow/Text").GetComponent<TextMeshProUGUI>().text = "立即升级!";
        transform.Find("BgImage/ButtonManage/Text").GetComponent<TextMeshProUGUI>().text = "确定";
    }
}

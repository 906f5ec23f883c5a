/*
 * Runs the vending-machine prize screen, where the player spends coins or one gold, or uses a
 * timed free spin, to win a prize. Show and Refresh reset the panel. Update re-checks the
 * free-spin countdown every frame and handles the Android back key. ButtonSpin decides how a spin
 * is paid, and SpinCoroutine then charges, picks and grants the prize, scrolls the prize texture,
 * saves, and opens the prize dialogue. The spinning flag is shared between the coroutine and the
 * timer so the spin buttons stay hidden until the result is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using MCAdsPlugin;
using System;

public class UIVending : MonoBehaviour {


  public GameObject buttonDebug;

  public GameObject UISpinWithCash;
  public GameObject UIPrize;
  public GameObject buttonSpin;
  public GameObject buttonFreeSpin;
  public TextMeshProUGUI freeSpinInfoText;
  public TextMeshProUGUI unlockedValueText;
  public TextMeshProUGUI unlockedValue2Text; 
  public TextMeshProUGUI spinPriceText;
  public TextMeshProUGUI adValueText;
  public GameObject vendingMachine;
  public Animator anim;
  public Material prizeSpinMaterial;
  public gameState previousGameState;


  public GameObject buttonBack;
  public GameObject buttonAd;

  /// <summary>
  /// True from the start of SpinCoroutine until just before the buttons come back, and checked by
  /// UpdateFreeSpinTimer.
  /// </summary>
  bool spinning;

  public AudioSource vendingSfxLoop;

  private void Start()
  {
    // Fires EnterSceneFinished one second into the first animator clip whose name contains
    // "EnterScene", so the machine loop sound starts once the entry animation has played.
    AnimationEvent beginEvent = new AnimationEvent();
    beginEvent.functionName = "EnterSceneFinished";
    beginEvent.objectReferenceParameter = vendingMachine.gameObject;
    beginEvent.time = 1;
    anim = vendingMachine.transform.GetComponentInChildren<Animator>();
    for (int i = 0; i < anim.runtimeAnimatorController.animationClips.Length; i++)
    {
      if (anim.runtimeAnimatorController.animationClips[i].name.Contains("EnterScene"))
      {
        anim.runtimeAnimatorController.animationClips[i].AddEvent(beginEvent);
        break;
      }
    }
    buttonDebug.SetActive(Debug.isDebugBuild);

    OnChinesization();
  }
  public void EnterSceneFinished()
  {
    if(GameState.Instance.soundOn)
      vendingSfxLoop.Play();
  }

  /// <summary>
  /// prizeSpinMaterial is a shared material, so its offset would otherwise keep the last prize
  /// position after the panel closes.
  /// </summary>
  private void OnDisable()
  {
    prizeSpinMaterial.mainTextureOffset = Vector2.zero;
  }

  public void Show()
  {
    GameState.Instance.LoadBaseCloud();
    buttonDebug.SetActive(Debug.isDebugBuild);

    // Store and Vending are skipped so that ButtonBack goes back past them to the screen the
    // player came from.
    if (GameState.previousGameState != gameState.Store && GameState.previousGameState != gameState.Vending)
      previousGameState = GameState.previousGameState;

    Refresh();

    vendingSfxLoop.Stop();

    SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_vendingMachine_fall, transform.position, pitchVariance.Mild);
  }

  public void Refresh()
  {
    // Closes both dialogues. SpinCoroutine relies on this, so it must call Refresh before it shows
    // UIPrize.
    UISpinWithCash.SetActive(false);
    UIPrize.SetActive(false);

    buttonBack.SetActive(true);
    buttonAd.SetActive(true);

    spinPriceText.text = GameState.Instance.GetSpinCost().ToString();
    adValueText.text = "+ " + GameState.Instance.currentAdValue.ToString() + " 金币";

    UpdateFreeSpinTimer();
    UpdateUnlockedInfoText();
  }
	
  public void UpdateFreeSpinTimer()
  {
    // While a spin runs, this leaves the spin buttons hidden instead of turning them back on.
    if (spinning)
      return;

    // A positive remainder means the free spin is still cooling down. For example, 1h 05m left
    // shows hours and minutes, and 42m 07s left shows minutes and two-digit seconds.
    TimeSpan freeSpinTimeRemaining = GameState.Instance.freeSpinTime - DateTime.UtcNow;
    if (freeSpinTimeRemaining.TotalSeconds > 0)
    {
      string freeSpinTime = string.Empty;
      if (freeSpinTimeRemaining.Hours < 1)
        freeSpinTime = string.Format("{0}分 {1:D2}秒", freeSpinTimeRemaining.Minutes, freeSpinTimeRemaining.Seconds);
      else
        freeSpinTime = string.Format("{0}时 {1:D2}分", freeSpinTimeRemaining.Hours, freeSpinTimeRemaining.Minutes);

      buttonSpin.SetActive(true);
      freeSpinInfoText.text = "距离下一次每日奖励 <color=#FFCB00>" + freeSpinTime;

      buttonFreeSpin.SetActive(false);
    }
    else
    {
      buttonSpin.SetActive(false);
      freeSpinInfoText.text = "使用每日奖励获取更多金币!";

      buttonFreeSpin.SetActive(true);
    }
  }



  void Update()
  {
    if(Application.platform == RuntimePlatform.Android)
    {
      // Escape closes the topmost dialogue first, UIPrize before UISpinWithCash, and only leaves
      // for the main menu when neither is open.
      if (Input.GetKeyDown(KeyCode.Escape))
      {
        if (UIPrize.activeSelf)
          UIPrize.GetComponent<UIPrizeDialogue>().Close();
        else if (UISpinWithCash.activeSelf)
          UISpinWithCash.GetComponent<UIDialogue>().Close();
        else
          GameState.Instance.gameUI.ChangeState(gameState.MainMenu);
      }
    }

    UpdateFreeSpinTimer();
  }
	
  public void ButtonSpin(bool _free)
  {
    // A free spin or enough coins spins at once. Otherwise one gold or more opens the
    // pay-with-gold dialogue, and with neither currency both shortage dialogues open.
    if (_free || GameState.Instance.coinsCount >= GameState.Instance.GetSpinCost())
    {
      Spin(_free, false);
      return;
    }
    else if (GameState.Instance.goldCount >= 1)
    {
      UISpinWithCash.GetComponent<UIDialogue>().Show();
      return;
    }
    else
    {
      GameState.Instance.gameUI.ShowNotEnoughCoinsDialogue();
      GameState.Instance.gameUI.ShowNotEnoughGemsDialogue();
    }
  }
  public void SpinGold()
  {
    Spin(false, true);
  }

  public void Spin(bool _free, bool _gold)
  {
    // Back, ad and currency UI stay hidden for the whole spin, and SpinCoroutine turns them on
    // again at its end.
    buttonBack.SetActive(false);
    buttonAd.SetActive(false);
    GameState.Instance.gameUI.UICurrency.SetActive(false);

    StartCoroutine(SpinCoroutine(_free, _gold));
  }

  IEnumerator SpinCoroutine(bool _free, bool _gold)
  {
    spinning = true;

    buttonSpin.SetActive(false);
    buttonFreeSpin.SetActive(false);
    freeSpinInfoText.text = "旋转中..";

    // A gold spin costs exactly one gold, and a coin spin costs GetSpinCost. Free spins cost
    // nothing and do not count toward spinCount.
    if (!_free)
    {
      if (_gold)
      {
        GameState.Instance.goldCount--;
      }
      else
      {
        Debug.Log("自动售货机花费的金币是："+GameState.Instance.GetSpinCost());
        GameState.Instance.coinsCount -= GameState.Instance.GetSpinCost();
      }
    }

    if(!_free)
      GameState.Instance.spinCount++;
    GameState.Instance.gameUI.UICurrency.GetComponent<UICurrency>().Refresh();

    prizeType prizeType = prizeType.Skateboard;
    string prizeId = null;
    bool newUnlockedItem = false;

    // The first three paid spins take their prize type from the digit of prizesOrder at index
    // prizesWonCount: 1 gives a trick, 2 a character and 3 a location. With prizesOrder 213, the
    // first paid spin gives a character. Any other digit leaves prizeId null, so the random draw
    // below is used.
    if (!_free && GameState.Instance.prizesWonCount < 3)
    {
      int prizeBasedOnOrder = int.Parse(GameState.Instance.prizesOrder.ToString().Substring(GameState.Instance.prizesWonCount, 1));
      if (prizeBasedOnOrder == 1) //trick
      {
        prizeType = prizeType.Trick;
        prizeId = "flipskater.iap.trick03";
        if (prizeId != null)
        {
          GameState.Instance.data.GetTrick(prizeId).unlocked = true;
          GameState.Instance.data.GetTrick(prizeId).activated = true;
          GameState.Instance.repeatableCounter = 0;
        }
        newUnlockedItem = true;
      }
      else if (prizeBasedOnOrder == 2) //character
      {
        prizeType = prizeType.Character;
        // If the named character is already unlocked, a random locked one is chosen instead, and
        // the location branch does the same.
        if (GameState.Instance.data.GetCharacter("flipskater.iap.character02").unlocked)
          prizeId = GameState.Instance.data.GetRandomLockedCharacter();
        else
          prizeId = "flipskater.iap.character02";
        if (prizeId != null)
        {
          GameState.Instance.data.GetCharacter(prizeId).unlocked = true;
          GameState.Instance.repeatableCounter = 0;
        }
        newUnlockedItem = true;
      }
      else if (prizeBasedOnOrder == 3) //location
      {
        prizeType = prizeType.Location;
        if (GameState.Instance.data.GetLocation("flipskater.iap.location02").unlocked)
          prizeId = GameState.Instance.data.GetRandomLockedLocation();
        else
          prizeId = "flipskater.iap.location02";
        if (prizeId != null)
        {
          GameState.Instance.data.GetLocation(prizeId).unlocked = true;
          GameState.Instance.repeatableCounter = 0;
        }
        newUnlockedItem = true;
      }
    }

    // Builds cumulative thresholds. The board weight is 0.5, and the character 0.1, trick 0.2 and
    // location 0.2 weights only count while that category still has locked items. All weights are
    // divided by their sum, so the last threshold reaches 1. With every category locked, the sum
    // is 1.0 and the thresholds are 0.5/0.6/0.8/1.0. With only locations left, the sum is 0.7, so
    // boards cover up to about 0.714 and locations the rest.
    if (prizeId == null)
    {
      float totalPercentage = 0.5f;
      totalPercentage += (GameState.Instance.data.GetLockedCharacterCount() <= 0 ? 0 : 0.1f) + (GameState.Instance.data.GetLockedTrickCount() <= 0 ? 0 : 0.2f) + (GameState.Instance.data.GetLockedLocationCount() <= 0 ? 0 : 0.2f);
      float boardP = 0.5f / totalPercentage;
      float characterP = boardP + (GameState.Instance.data.GetLockedCharacterCount() <= 0 ? 0 : 0.1f / totalPercentage);
      float trickP = characterP + (GameState.Instance.data.GetLockedTrickCount() <= 0 ? 0 : 0.2f / totalPercentage);
      float locationP = trickP + (GameState.Instance.data.GetLockedLocationCount() <= 0 ? 0 : 0.2f / totalPercentage);

      float rand = UnityEngine.Random.value;
      Debug.Log("rand: " + rand + " totalPercentage:" + totalPercentage); 

      // repeatableCounter is set to 0 by every unlock and goes up by one for each board prize. At
      // 0 the draw is forced onto boardP, so a board always follows an unlock. At 5 or more it is
      // forced onto a locked category: character first, then trick and location each replace it on
      // a coin flip.
      if (GameState.Instance.repeatableCounter == 0)
        rand = boardP;
      else if (GameState.Instance.repeatableCounter >= 5)
      {
        if (GameState.Instance.data.GetLockedCharacterCount() > 0)
          rand = characterP;
        if (GameState.Instance.data.GetLockedTrickCount() > 0 && UnityEngine.Random.value > 0.5f)
          rand = trickP;
        if (GameState.Instance.data.GetLockedLocationCount() > 0 && UnityEngine.Random.value > 0.5f)
          rand = locationP;
      }

      // A free spin always pays coins, whatever the draw, and leaves repeatableCounter unchanged.
      if(_free)
      {
        prizeType = prizeType.Coins;
        prizeId = "coins";
        newUnlockedItem = false;
      }
      else if (rand <= boardP)
      {
        prizeType = prizeType.Skateboard;
        prizeId = GameState.Instance.data.GetRandomBoard();
        Data.Board board = GameState.Instance.data.GetBoard(prizeId);
        // A board the player already owns adds a duplicate instead of unlocking.
        if (board.unlocked)
        {
          board.duplicates++;
          newUnlockedItem = false;
        }
        else
        {
          board.unlocked = true;
          newUnlockedItem = true;
        }

        GameState.Instance.repeatableCounter++;
      }
      else if (rand > boardP && rand <= characterP)
      {
        prizeType = prizeType.Character;
        prizeId = GameState.Instance.data.GetRandomLockedCharacter();
        GameState.Instance.data.GetCharacter(prizeId).unlocked = true;
        newUnlockedItem = true;
        GameState.Instance.repeatableCounter = 0;
      }
      else if (rand > characterP && rand <= trickP)
      {
        prizeType = prizeType.Trick;
        prizeId = GameState.Instance.data.GetRandomLockedTrick();
        GameState.Instance.data.GetTrick(prizeId).unlocked = true;
        GameState.Instance.data.GetTrick(prizeId).activated = true;
        newUnlockedItem = true;
        GameState.Instance.repeatableCounter = 0;
      }
      else if (rand > trickP && rand <= locationP)
      {
        prizeType = prizeType.Location;
        prizeId = GameState.Instance.data.GetRandomLockedLocation();
        GameState.Instance.data.GetLocation(prizeId).unlocked = true;
        newUnlockedItem = true;
        GameState.Instance.repeatableCounter = 0;
      }
    }

    anim.SetTrigger("prize");
    vendingSfxLoop.Stop();
    SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_vendingMachine_spin, transform.position, 1);

    float timer = 1.5f;
    float startTime = Time.unscaledTime;
    float prizeOffset = 0;

    // The texture offset where the strip stops for each prize type. Coins keep offset 0.
    if (prizeType == prizeType.Skateboard)
      prizeOffset = 0.8f;
    if (prizeType == prizeType.Character)
      prizeOffset = 0.6f;
    if (prizeType == prizeType.Location)
      prizeOffset = 0.4f;
    if (prizeType == prizeType.Trick)
      prizeOffset = 0.2f;
    
    // easedT runs from 1 to 0, so the offset starts at -3 and slows into prizeOffset along a cubic
    // curve. Halfway through, a skateboard is at 0.8 + (-3.8 × 0.125) = 0.325. Unscaled time keeps
    // the animation independent of Time.timeScale.
    while(Time.unscaledTime - startTime <= timer)
    {
      float easedT = 1 - (Time.unscaledTime - startTime) / timer;
      float offset = Mathf.Lerp(prizeOffset, -3, easedT * easedT * easedT);
      prizeSpinMaterial.mainTextureOffset = new Vector2(0, offset);
      yield return null;
    }
    // Snaps to the exact stop, because the last loop frame may end short of it.
    prizeSpinMaterial.mainTextureOffset = new Vector2(0, prizeOffset);

    timer = 2f;
    startTime = Time.unscaledTime;
    while (Time.unscaledTime - startTime <= timer)
    {
      yield return null;
    }

    Debug.Log("prizeType:" + prizeType + " prizeId:" + prizeId);

    UpdateUnlockedInfoText();

    // A free spin restarts the 24-hour cooldown and stores its timestamp. Only paid spins advance
    // prizesWonCount, which is the index into prizesOrder.
    if (_free)
    {
      GameState.Instance.freeSpinTime = DateTime.UtcNow.AddHours(24);
      GameState.Instance.WriteTimestamp("freeSpin", GameState.Instance.freeSpinTime);
    }
    else
    {
      GameState.Instance.prizesWonCount++;
    }

    // Refresh must come before the prize dialogue opens, since it hides UIPrize. spinning is still
    // true here, so the timer buttons wait until the next Update.
    Refresh();

    
    UIPrize.GetComponent<UIPrizeDialogue>().Show(prizeType, prizeId, newUnlockedItem, _free);
    SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_vendingMachine_prize, transform.position, 1);
    if(GameState.Instance.soundOn)
      vendingSfxLoop.Play();
    
    // Saves once, after all currency, unlock and counter changes for this spin.
    GameState.Instance.SaveBase();

    spinning = false;


    buttonBack.SetActive(true);
    buttonAd.SetActive(true);
    GameState.Instance.gameUI.UICurrency.SetActive(true);

    yield return null;
  }


  public void ButtonBack()
  {
    GameState.Instance.gameUI.ChangeState(previousGameState);
  }

  public void DebugButton()
  {
    // Debug-only: adds 1000 coins and redraws the currency display.
    GameState.Instance.coinsCount += 1000;
    GameState.Instance.gameUI.UICurrency.GetComponent<UICurrency>().Refresh();
  }

  public void DebugButton2()
  {
    // Debug-only: resets all item data and saves it at once, so the reset persists.
    GameState.Instance.data.ResetAll();
    GameState.Instance.data.Save();
  }

  /// <summary>
  /// Each count is total minus locked, so 10 characters with 7 locked shows "3/10". The first text
  /// shows characters and locations, and the second shows tricks and boards.
  /// </summary>
  public void UpdateUnlockedInfoText()
  {
    unlockedValueText.text = (GameState.Instance.data.characters.Count - GameState.Instance.data.GetLockedCharacterCount()) + "/" + GameState.Instance.data.characters.Count + "\n" + (GameState.Instance.data.locations.Count - GameState.Instance.data.GetLockedLocationCount()) + "/" + GameState.Instance.data.locations.Count;
    unlockedValue2Text.text = (GameState.Instance.data.tricks.Count - GameState.Instance.data.GetLockedTrickCount()) + "/" + GameState.Instance.data.tricks.Count + "\n" + (GameState.Instance.data.boards.Count - GameState.Instance.data.GetLockedBoardCount()) + "/" + GameState.Instance.data.boards.Count;
  }

  private void OnChinesization()
  {
    // Sets the Chinese labels by child path, and each path must exist under this object.
    // ButtonVideo is scaled to zero, which hides it while leaving it active.
    transform.Find("TitleImage/TileText").GetComponent<TextMeshProUGUI>().text = "自动售货机";
    transform.Find("TitleImage/InfoText").GetComponent<TextMeshProUGUI>().text = "收集惊人的奖品和金币!";
    transform.Find("InfoBg/ButtonSpin/ButtonSpinText").GetComponent<TextMeshProUGUI>().text = "抽奖";
    transform.Find("InfoBg/ButtonSpin/OrText").GetComponent<TextMeshProUGUI>().text = "或";
    transform.Find("ButtonBack/Text").GetComponent<TextMeshProUGUI>().text = "返回";
    transform.Find("ButtonVideo").localScale = Vector3.zero;
    transform.Find("ButtonDebug2/Text").GetComponent<TextMeshProUGUI>().text = "锁定全部";
    transform.Find("InfoBg/ButtonFreeSpin/ButtonSpinText").GetComponent<TextMeshProUGUI>().text = "免费奖品";
    transform.Find("InfoBg/ButtonFreeSpin/SpinPriceText").GetComponent<TextMeshProUGUI>().text = "1份奖品";
    transform.Find("UnlockedText").GetComponent<TextMeshProUGUI>().text = "解锁:";
    transform.Find("UnlockedInfoText").GetComponent<TextMeshProUGUI>().text = "滑板";
    transform.Find("UnlockedInfo2Text").GetComponent<TextMeshProUGUI>().text = "技巧";
    transform.Find("ButtonVideo/Text").GetComponent<TextMeshProUGUI>().text = "免费金币";
    transform.Find("UIPrize/BgImage/NameText").GetComponent<TextMeshProUGUI>().text = "名字";
    transform.Find("UISpinWithCash/BgImage/ButtonLater/Text").GetComponent<TextMeshProUGUI>().text = "稍后";
    transform.Find("UISpinWithCash/BgImage/ButtonYes/Text").GetComponent<TextMeshProUGUI>().text = "立即";
    transform.Find("UISpinWithCash/BgImage/HeaderText").GetComponent<TextMeshProUGUI>().text = "使用钻石抽奖？";
    transform.Find("UISpinWithCash/BgImage/InfoText").GetComponent<TextMeshProUGUI>().text = "你的金币已不足,\n但仍然可以用钻石旋转自动售货机。\n立即抽奖吗？";
    transform.Find("UIPrize/BgImage/InfoText").GetComponent<TextMeshProUGUI>().text = "你获得了新的景点";
    transform.Find("UIPrize/BgImage/ExtraInfoText").GetComponent<TextMeshProUGUI>().text = "你获得了新的景点";

  }
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Engine;
using Holoville.HOTween;
using Holoville.HOTween.Core;


using HOEaseType = Holoville.HOTween.EaseType;
using HOTweenComponent = Holoville.HOTween.Core.ABSTweenComponent;
using HOTweenDelegate = Holoville.HOTween.Core.TweenDelegate;
using HOTweenParms = Holoville.HOTween.TweenParms;

/// <summary>
/// Shows the tiered win banner: the Big sprite drops in first, is then replaced by Mega and then by
/// Epic as the tier requires, with sound and a text flash at each step.
/// </summary>
public class BigWin : MonoBehaviour
{
    /// <summary>
    /// Entity Reference for the Big sprite
    /// </summary>
    public tk2dSprite Big;

    /// <summary>
    /// Entity reference for the Epic sprite
    /// </summary>
    public tk2dSprite Epic;

    /// <summary>
    /// Entity reference for the Mega sprite
    /// </summary>
    public tk2dSprite Mega;

    /// <summary>
    /// Entity reference for the five of a kind sprite
    /// </summary>
    public tk2dSprite FiveOfAKind;

    /// <summary>
    /// Entity reference for the Winning Text that appears behind the sprite.
    /// </summary>
    public tk2dTextMesh WinningText;

    /// <summary>
    /// unordered list of audio clips to play as the big win comes into view
    /// </summary>
    public List<AudioClip> BigAudio;

    /// <summary>
    /// unordered list of audio clips to play as the Mega win comes into view
    /// </summary>
    public List<AudioClip> MegaAudio;

    /// <summary>
    /// unordered list of audio clips to play as the epic win comes into view
    /// </summary>
    public List<AudioClip> EpicAudio;

    /// <summary>
    /// unordered list of audio clips to play as the five of a kind comes into view
    /// </summary>
    public List<AudioClip> FiveOfAKindAudio;

    /// <summary>
    /// Type of Big win we are currently in
    /// </summary>
    public BigWinType WinType;

    /// <summary>
    /// Total Animation Time
    /// </summary>
    public float AnimTime;

    public GameObject BigWinExplosion;

    /// <summary>
    /// An event that is raised when screen shake actions should occur
    /// </summary>
    public event Action OnShakeScreen;

    /// <summary>
    /// An event that is raised when music is played , the length of the music is the parameter
    /// </summary>
    public event Action<float> OnMusicPlayed;

    public event Action OnAnimationHit;

    ///<summary>
    /// Current flash amount of the winning text material
    /// </summary>
    private float winningTextFlash;

    /// <summary>
    /// Kept so the coroutine can hand the same callback to every sprite it drops.
    /// </summary>
    private Action ActionOnHit;

    /// <summary>
    /// Prepares the call to perform a big win animation
    /// </summary>
    /// <param name="time">Total Animation Time in seconds</param>
    /// <param name="type">Type of Big win animation to perform</param>
    public void FireBigWin(float time, BigWinType type, Action actionOnHit)
    {
        WinType = type;
        AnimTime = time;
        ActionOnHit = actionOnHit;

        // Started by name so that StopCoroutine("BigWinAnimation") in CancelBigWin can stop it;
        // renaming the method breaks both calls.
        StartCoroutine("BigWinAnimation");
    }

    public void DropSpriteAndFlashNumbers(tk2dSprite toDrop, Action actionOnHit)
    {
        GameObject spriteGameObject = toDrop.gameObject;
        spriteGameObject.SetActive(true);

        // Alpha starts at zero; the spriteFadeOut tween below brings it to opaque white over the
        // drop.
        toDrop.color = new Color(1f, 1f, 1f, 0f);
        
        spriteGameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        // Starts 120 units above its resting height and falls from 450 to 330 during the first
        // 0.25s.
        spriteGameObject.transform.localPosition = new Vector3(0f, 450f, 0f);

        

        HOTweenParms spriteFadeIn = new HOTweenParms()
            .Prop("localPosition", new Vector3(0f, 330f, 0f))
            .Ease(HOEaseType.Linear);

        HOTweenParms winningTextFadeIn = new HOTweenParms()
            .Prop("scale", new Vector3(25f, 25f, 25f))
            .Ease(HOEaseType.EaseOutQuad);

        // The property name must match the public WinningTextFlash property, whose setter pushes
        // the value into the text material.
        HOTweenParms winningTextFlashIn = new HOTweenParms()
            .Prop("WinningTextFlash", 0.5f)
            .Ease(HOEaseType.EaseOutQuad);

        HOTweenParms spriteFadeOut = new HOTweenParms()
            .Prop("color", Color.white)
            .Ease(HOEaseType.Linear);

        HOTweenParms winningTextFadeOut = new HOTweenParms()
            .Prop("scale", new Vector3(20f, 20f, 20f))
            .Ease(HOEaseType.EaseInQuad);

        HOTweenParms winningTextFlashOut = new HOTweenParms()
            .Prop("WinningTextFlash", 0)
            .Ease(HOEaseType.EaseInQuad);

        

        Sequence spriteAnimation = new Sequence();
        // Timeline: the sprite drops from 0 to 0.25s. The text then grows to scale 25 and the
        // flash rises to 0.5 by 0.375s. Both settle back (scale 20, flash 0) by 0.625s.
        spriteAnimation.Insert(0.25f, HOTween.To(WinningText, 0.125f, winningTextFadeIn));
        spriteAnimation.Insert(0.375f, HOTween.To(WinningText, 0.25f, winningTextFadeOut));

        spriteAnimation.Insert(0f, HOTween.To(spriteGameObject.transform, 0.25f, spriteFadeIn));
        spriteAnimation.Insert(0f, HOTween.To(toDrop, 0.25f, spriteFadeOut));

        spriteAnimation.Insert(0.25f, HOTween.To(this, 0.125f, winningTextFlashIn));
        spriteAnimation.Insert(0.375f, HOTween.To(this, 0.25f, winningTextFlashOut));

        if(actionOnHit != null)
        {
            // Fires as the sprite lands, at 0.25s into the sequence.
            spriteAnimation.InsertCallback(0.25f, () =>
            {
                actionOnHit();                
            });
        }

        spriteAnimation.Play();
    }

    public void ClearSprite(tk2dSprite toClear)
    {
        // All three tweens run 0.5s; the sprite is deactivated only once its fade has finished.
        HOTween.To(toClear, 0.5f, new HOTweenParms()
                                            .Prop("color", new Color(1f, 1f, 1f, 0f))
                                            .OnComplete(() =>
                                            {
                                                toClear.gameObject.SetActive(false);
                                            }));

        HOTween.To(toClear.transform, 0.5f, new HOTweenParms()
                                            .Prop("localScale", new Vector3(0.1f, 0.1f, 0.1f)));


        HOTween.To(toClear.transform, 0.5f, new HOTweenParms()
                                            .Prop("localPosition", new Vector3(120f, 50f, 0f)));
    }

    public float WinningTextFlash
    {
        get
        {
            return this.winningTextFlash;
        }

        set
        {
            this.winningTextFlash = value;

            // Renderer.material gives this renderer its own material instance, so the shared
            // material asset is left unchanged.
            Material goldMat = WinningText.GetComponent<Renderer>().material;
            goldMat.SetFloat("_Amount", value);
        }
    }

    /// <summary>
    /// The animation for the Big Win
    /// </summary>
    public IEnumerator BigWinAnimation()
    {
        float timePassed = 0f;
        float travelTime = 0.25f;

        // Every tier sprite starts hidden and opaque, so a previous run leaves nothing on screen.
        List<tk2dSprite> sprites = new List<tk2dSprite>
        {
            Big,
            Epic,
            Mega,
            FiveOfAKind
        };

        foreach(tk2dSprite sprite in sprites)
        {
            sprite.color = new Color(1f, 1f, 1f, 1f);
            sprite.gameObject.SetActive(false);
        }

        // Five of a kind skips the Big to Mega to Epic chain and shows its own sprite only.
        if(WinType == BigWinType.FiveOfAKind)
        {
            SlotsAudioManager.Instance.PlayFromSet(FiveOfAKindAudio);
            DropSpriteAndFlashNumbers(FiveOfAKind, ActionOnHit);
        }
        else
        {
            DropSpriteAndFlashNumbers(Big, ActionOnHit);
            SlotsAudioManager.Instance.PlayFromSet(BigAudio);

            if (WinType == BigWinType.MegaWin || WinType == BigWinType.EpicWin)
            {
                //length of your soundclip for the rollup
                AudioClip rollup = Resources.Load("Audio/CreditRoll_MusicLoop") as AudioClip;
                
                // The rollup loop is played with AnimTime minus one second as its last argument;
                // the returned length is reported to listeners.
                float length = SlotsAudioManager.Instance.Play(rollup, 1f, 0f, (AnimTime - 1f));

                if (OnMusicPlayed != null)
                {
                    OnMusicPlayed(length);
                }

                float baseTime = 0;

                if (WinType == BigWinType.MegaWin)
                {
                    // Example with AnimTime 6: Mega waits 6/2 - 0.5 = 2.5s before replacing Big.
                    // If AnimTime is 1 or less, the wait is zero or negative.
                    baseTime = (AnimTime/2.0f) - (travelTime*2.0f);
                }
                else
                {
                    baseTime = (AnimTime/3.0f) - (travelTime*2.0f);
                }

                yield return new WaitForSeconds(baseTime);
                timePassed += baseTime;

                ClearSprite(Big);
                DropSpriteAndFlashNumbers(Mega, ActionOnHit);
                SlotsAudioManager.Instance.PlayFromSet(MegaAudio);
            }

            // Epic also runs the Mega step above, so it shows Big, then Mega, then Epic. With
            // AnimTime 6 each wait is 6/3 - 0.5 = 1.5s.
            if (WinType == BigWinType.EpicWin)
            {
                float baseTime = (AnimTime/3.0f) - (travelTime*2.0f);
                yield return new WaitForSeconds(baseTime);
                timePassed += baseTime;

                ClearSprite(Mega);
                DropSpriteAndFlashNumbers(Epic, ActionOnHit);
                SlotsAudioManager.Instance.PlayFromSet(EpicAudio);
            }
        }

        // Reserves the last second: 0.5s for the closing flash and 0.5s for ClearSprite. Example
        // for Epic with AnimTime 6: 3s have passed, so it waits 2s and the clear ends at 6s.
        yield return new WaitForSeconds(AnimTime - 0.5f - 0.5f - timePassed);

        // The closing flash takes 0.125s up and 0.25s down, which fits inside the 0.5s wait that
        // follows.
        Sequence toFadeHalt = new Sequence();
        toFadeHalt.Insert(0f, HOTween.To(this, 0.125f, new HOTweenParms()
                .Prop("WinningTextFlash", 0.5f)
                .Ease(HOEaseType.EaseOutQuad)));
        toFadeHalt.Insert(0.125f, HOTween.To(this, 0.25f, new HOTweenParms()
                .Prop("WinningTextFlash", 0)
                .Ease(HOEaseType.EaseInQuad)));

        toFadeHalt.Play();
        yield return new WaitForSeconds(0.5f);
        
        ClearSprites();     
    }

    public void ClearSprites()
    {
        // Only the final tier's sprite is still visible; earlier tiers were cleared as they were
        // replaced.
        switch(WinType)
        {
            case (BigWinType.FiveOfAKind):
                ClearSprite(FiveOfAKind);
                break;
            case(BigWinType.BigWin):
                ClearSprite(Big);
                break;
            case(BigWinType.MegaWin):
                ClearSprite(Mega);
                break;
            case(BigWinType.EpicWin):
                ClearSprite(Epic);
                break;
        }
    }

    /// <summary>
    /// Raises the shake event
    /// </summary>
    public void RaiseShake()
    {
        if (OnShakeScreen != null)
        {
            OnShakeScreen();
        }
    }

    public void CancelBigWin()
    {
        // After stopping, the sprites get the same reset as at the start of BigWinAnimation.
        StopCoroutine("BigWinAnimation");

        List<tk2dSprite> sprites = new List<tk2dSprite>
        {
            Big,
            Epic,
            Mega,
            FiveOfAKind
        };

        foreach(tk2dSprite sprite in sprites)
        {
            sprite.color = new Color(1f, 1f, 1f, 1f);
            sprite.gameObject.SetActive(false);
        }
    }
}

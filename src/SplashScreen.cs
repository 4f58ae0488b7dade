/*
 * Plays a chain of fading logo images while the next scene loads in the background, and activates
 * that scene only once every logo has faded out. Start builds the tween chain with ChangeScene as
 * its completion callback and schedules Load_Scene half a second later. The changeRequested flag
 * and the async field let either side finish first.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;
using UnityEngine.UI;

public class SplashScreen : MonoBehaviour {

    public Image splashImage;
    public SplashImage[] splashAnims;
    public string coverName = "Cover";

    AsyncOperation async;
    /// <summary>
    /// Records a finished logo chain even before async exists, so loadScene can apply it when
    /// loading starts.
    /// </summary>
    bool changeRequested;
    void Start()
    {
        ShowLogo(ChangeScene);
        Invoke("Load_Scene", 0.5f);
    }

    public void ShowLogo(Action _callBack = null)
    {
        Sequence showLogo = DOTween.Sequence();

        for (int i = 0; i < splashAnims.Length; i++)
        {
            Sequence currentSequence = DOTween.Sequence();

            // Each entry animates its own copy of splashImage under the same parent, leaving the
            // template untouched.
            Image showImage = CopyObj(splashImage.gameObject, splashImage.transform.parent).GetComponent<Image>();
            showImage.sprite = splashAnims[i].splashSprite;
            showImage.color = Color.clear;

            Tween showObjTween = showImage.DOColor(Color.white, splashAnims[i].showDuration);
            Tween hideObjTween = showImage.DOColor(Color.clear, splashAnims[i].hideDuration);

            // Each entry runs fade in, hold, fade out; with the 0.5 defaults that is 1.5 seconds
            // per image, one entry after another.
            currentSequence.Append(showObjTween);
            currentSequence.AppendInterval(splashAnims[i].keepDuration);
            currentSequence.Append(hideObjTween);

            showLogo.Append(currentSequence);
        }

        showLogo.PlayForward();
        showLogo.OnComplete(() => { if (_callBack != null) _callBack(); });
    }

    public void Load_Scene()
    {
        StartCoroutine(loadScene());
    }

    
    IEnumerator loadScene()
    {
        async = Application.LoadLevelAsync(1);
        // While activation is held back, progress stops at 0.9 until ChangeScene allows
        // activation.
        async.allowSceneActivation = changeRequested;
        while (async.progress < 0.9f)
        {
            Debug.Log(async.progress);
            yield return new WaitForEndOfFrame();
        }



        yield return new WaitForEndOfFrame();
    }

    public void ChangeScene()
    {
        changeRequested = true;
        // Async is still null if the logos finish before the delayed Load_Scene call has run.
        if (async != null)
            async.allowSceneActivation = true;
    }

    public GameObject CopyObj(GameObject _Prefab, Transform _parent)
    {
        GameObject copyObj = GameObject.Instantiate(_Prefab);
        copyObj.transform.SetParent(_parent);
        copyObj.SetActive(true);
        copyObj.transform.localScale = _Prefab.transform.localScale;
        copyObj.transform.localPosition = _Prefab.transform.localPosition;
        return copyObj;
    }
    [Serializable]
    public class SplashImage
    {
        public Sprite splashSprite;
        [Range(0.1f, 2)]
        public float showDuration = 0.5f;

        [Range(0.1f, 2)]
        public float keepDuration = 0.5f;

        [Range(0.1f, 2)]
        public float hideDuration = 0.5f;
    }
}

/*
 * Makes a sprite drift between random local positions while its scale and alpha pulse between 0
 * and 1. Go starts three tweens, and each tween's completion callback starts the next one, so
 * moving, scaling and fading carry on for the object's lifetime. A repeating coroutine re-rolls
 * scaleFadeTime every second, which affects only tweens started after the change.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;

public class WanderStar : MonoBehaviour
{
    public float AgentSpeed = 3.5f;//运动速度
    public float wanderRate = 2f;//漫游次数
    public float wanderDistance = 0.1f;//每一次漫游移动的距离
    public float moveTime = 10;//运动总时间
    public float scaleTime = 1.5f;
    public float fadeTime = 1.5f;
    float scaleFadeTime = 3;

    Vector3 curScale;

    Vector3 Target()
    {
        // Random.Range with int arguments excludes the maximum, so x is a whole number from -4 to
        // 3 and y a whole number from -4 to 5.
        float distanceX = UnityEngine.Random.Range(-4, 4);
        float distanceY = UnityEngine.Random.Range(-4, 6);

        return new Vector3(distanceX, distanceY, 0);
    }

    float NeedMoveTime(Vector3 targetPos)
    {
        float distance = Vector3.Distance(transform.localPosition, targetPos);
        // Time grows with distance: 2 units and a factor of 5 give a 10 s move.
        return distance * RandomMoveTime();
    }

    float RandomMoveTime()
    {
        // A whole number from 3 to 7.
        return UnityEngine.Random.Range(3, 8);
    }

    /// <summary>
    /// 随机缩放时间 会刷新缩放，消失时间。
    /// </summary>
    void RandomScaleTime()
    {
        // Either 2 or 3 seconds.
        scaleFadeTime = UnityEngine.Random.Range(2, 4);
    }

    void Start()
    {
        Go();

        StartCoroutine(updateIE());

    }

    IEnumerator updateIE()
    {
        yield return new WaitForSeconds(1);
        RandomScaleTime();
        // Starts a new copy of itself, so the re-roll repeats every second until the object is
        // deactivated or destroyed.
        StartCoroutine(updateIE());
    }

    /// <summary>
    /// 移动，缩放，消失
    /// </summary>
    void Go()
    {
        curScale = transform.localScale;
        Vector3 target = Target();

        Tweener nextPosition = transform.DOLocalMove(target, NeedMoveTime(target)).OnComplete(MoveEnd);
        Tweener nextScale = transform.DOScale(0, scaleFadeTime).OnComplete(ScaleEnd);
        Tweener nextFade = transform.GetComponent<SpriteRenderer>().material.DOFade(0, scaleFadeTime).OnComplete(FadeEnd);

    }


    void FadeEnd()
    {
        Tweener nextFade;
        // Below half alpha it fades to 1, otherwise to 0, so each callback reverses the direction.
        if (transform.GetComponent<SpriteRenderer>().material.color.a < 0.5f)
        {
            nextFade = transform.GetComponent<SpriteRenderer>().material.DOFade(1, scaleFadeTime).OnComplete(FadeEnd);
        }
        else
        {
            nextFade = transform.GetComponent<SpriteRenderer>().material.DOFade(0, scaleFadeTime).OnComplete(FadeEnd);
        }

    }

    void MoveEnd()
    {
        Tweener nextPosition;

        Vector3 target = Target();
        nextPosition = transform.DOLocalMove(target, NeedMoveTime(target)).OnComplete(MoveEnd);

    }


    void ScaleEnd()
    {
        Tweener nextScale;
        // Decided on x alone: below 0.5 the sprite grows to 1, otherwise it shrinks to 0.
        if (transform.localScale.x < 0.5f)
        {
            nextScale = transform.DOScale(1, scaleFadeTime).OnComplete(ScaleEnd);
        }
        else
        {
            nextScale = transform.DOScale(0, scaleFadeTime).OnComplete(ScaleEnd);
        }

    }
}

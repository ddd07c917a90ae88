/*
 * Fades a SpriteRenderer between transparent and opaque by changing only its alpha, keeping the
 * color read in Start. usuku starts a fade toward transparent and kuroku a fade toward opaque.
 * Update moves alpha by fadeSpeed per second and stops at 0, disabling the renderer, or at 1.
 * Unlike Fade2, it has no stop check, so fades run regardless of the game state.
 */
using UnityEngine;

public class FadeSC : MonoBehaviour
{

    //画像の透明度をコントロールする変数を宣言
    private float red, green, blue, alfa;

    //フェードアウトフラグ
    public bool isFadeOut = false;

    //フェードインフラグ
    public bool isFadeIn = false;

    //フェードのスピード
    public float fadeSpeed = 0.02f;

    //フェードさせる画像
    public SpriteRenderer fadeImage;

    //初期化
    void Start()
    {
        //画像の色を取得
        red = fadeImage.color.r;
        green = fadeImage.color.g;
        blue = fadeImage.color.b;
        alfa = fadeImage.color.a;

    }

    //更新処理
    void Update()
    {
        //もしフェードイン用のフラグがtrueだったら
        if (isFadeIn)
        {
            //アルファ値の値を減らして画像を透明にしていく
            alfa -= fadeSpeed * Time.deltaTime;
            //アルファ値を適用する
            SetAlpha();
            //アルファ値が0以下だったら
            if (alfa <= 0)
            {
                //フェードのフラグをfalseにする
                isFadeIn = false;
                //画像を非表示にする
                fadeImage.enabled = false;
            }
        }
        //もしフェードアウト用のフラグがtrueだったら
        if (isFadeOut)
        {
            //画像を表示する
            fadeImage.enabled = true;
            //アルファ値を増やして画像を不透明にしていく
            alfa += fadeSpeed * Time.deltaTime;
            //アルファ値を適用する
            SetAlpha();
            //もしアルファ値が1以上だったら
            if (alfa >= 1f)
            {
                //フェードのフラグをfalseにする
                isFadeOut = false;
            }
        }
    }

    void StartFadeIn()
    {
        //アルファ値の値を減らして画像を透明にしていく
        alfa -= fadeSpeed;
        //アルファ値を適用する
        SetAlpha();
        //アルファ値が0以下だったら
        if (alfa <= 0)
        {
            //フェードのフラグをfalseにする
            isFadeIn = false;
            //画像を非表示にする
            fadeImage.enabled = false;
        }
    }

    void StartFadeOut()
    {
        //画像を表示する
        fadeImage.enabled = true;
        //アルファ値を増やして画像を不透明にしていく
        alfa += fadeSpeed;
        //アルファ値を適用する
        SetAlpha();
        //もしアルファ値が1以上だったら
        if (alfa >= 1)
        {
            //フェードのフラグをfalseにする
            isFadeOut = false;
        }


    }

    void SetAlpha()
    {
        fadeImage.color = new Color(red, green, blue, alfa);
    }

    void Dis()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Disables the renderer but leaves the fade flags as they are. A running fade-out re-enables
    /// the renderer and climbs from 0 on the next frame, and a running fade-in ends at once.
    /// </summary>
    public void alfa0()
    {
        alfa = 0;
        fadeImage.color = new Color(red, green, blue, alfa);

        fadeImage.enabled = false;
    }

    /// <summary>
    /// Makes the sprite fully opaque, then deactivates the GameObject, so Update stops until
    /// something reactivates it.
    /// </summary>
    public void alfa255()
    {
        alfa = 1f;
        fadeImage.color = new Color(red, green, blue, alfa);
        fadeImage.enabled = true;
        gameObject.SetActive(false);
    }
   
    /// <summary>
    /// Clearing isFadeOut first keeps the fade-out from raising alpha in the same frames the
    /// fade-in lowers it.
    /// </summary>
    public void usuku()
    {
        if (isFadeOut == true)
        { 
            isFadeOut = false;
            isFadeIn = true;
        }
        else
        {
            isFadeIn = true;
        }
    }


    public void kuroku()
    {
        isFadeOut = true;
    }
}

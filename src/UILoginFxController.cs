/*
 * Enlarges this effect's transform once in Awake, so that it fills screens whose aspect differs
 * from 960x640.
 */
using UnityEngine;

// 只做特效的缩放
public class UILoginFxController : MonoBehaviour 
{    

    void _adjust() {
        float standard_w = 960.0f;
        float standard_h = 640.0f;
        float standard_ratio = standard_w / standard_h;
        float ratio = (float)Screen.width / Screen.height;

        float application_ratio = ratio > standard_ratio ? 1.0f : ratio;

        float x_scale = Screen.width / standard_w;
        float y_scale = Screen.height / standard_h;

        // The scale is multiplied by the larger axis ratio over the smaller one. For example, at
        // 1920x1080 x is 2 and y is 1.6875, giving a factor of about 1.185.
        if (y_scale > x_scale)
        {
            this.transform.localScale *= ((y_scale / x_scale));
        }
        else
        {
            this.transform.localScale *= ((x_scale / y_scale));
        }
    }

    void Awake() {
        _adjust();
    }
}

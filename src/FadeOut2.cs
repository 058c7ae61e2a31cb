using UnityEngine;
using UnityEngine.UI;

//Attach this script to your Image GameObject, which has an Image component
public class FadeOut2 : MonoBehaviour
{
    public Image m_Image;
    public bool fade;
    public Color m_Color2;

    Color mColor;

    /// <summary>
    /// The colour given in the inspector is kept in mColor so every later StartFade restarts from
    /// the same alpha.
    /// </summary>
    void Start()
    {
        m_Image = GetComponent<Image>();
        mColor = m_Color2;

        StartFade();
    }

    public void StartFade()
    {
        m_Color2 = mColor;
        m_Image.enabled = true;
        fade = true;
    }

    void Update()
    {
        if (fade == true)
        {
            // At 1.5 alpha per second a fully opaque image fades out in about two thirds of a
            // second.
            m_Color2.a -= Time.deltaTime * 1.5f;
            m_Image.color = m_Color2;

            //Once the image's alpha is 0 (transparent) then disable the Image
            if (m_Color2.a <= 0)
            {
                m_Image.enabled = false;
                fade = false;
            }
        }
    }
}

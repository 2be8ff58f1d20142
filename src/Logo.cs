/*
 * Shows a splash sprite that fades in over one second and holds, then fades out in 0.2 seconds. It
 * then sends the stored message to the stored object and destroys itself, about two seconds in
 * all.
 */
using UnityEngine;
using System.Collections;

public class Logo : MonoBehaviour
{
    GameObject  m_Event;
    string      m_Function;
    UISprite    m_Sprite;


    void Awake()
    {
        m_Sprite        = transform.FindChild("RootCamera/Sprite").GetComponent<UISprite>();
        m_Sprite.MakePixelPerfect();
        m_Sprite.alpha  = 0;
    }

    /// <summary>
    /// Must be called before Start sends its message.
    /// </summary>
    public void Initialize(GameObject obj, string str)
    {
        m_Event     = obj;
        m_Function  = str;
    }

    IEnumerator Start()
    {
        TweenAlpha.Begin(m_Sprite.gameObject, 1.0f, 1);

        yield return new WaitForSeconds(1.5f);

        TweenAlpha.Begin(m_Sprite.gameObject, 0.2f, 0);

        yield return new WaitForSeconds(0.5f);

        m_Event.SendMessage(m_Function, SendMessageOptions.DontRequireReceiver);

        Destroy(gameObject);
    }
}

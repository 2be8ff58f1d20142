/*
 * Sets a button's sprite name and label text, finding the UISprite and UILabel on this object or
 * its children on first use when none was assigned.
 */
using UnityEngine;

public class NGUIButton : MonoBehaviour
{
    public UISprite mSprite = null;

    public UILabel mLabel = null;

    UISprite sprite
    {
        get
        {
            // The search repeats on each access while nothing is found.
            if (mSprite == null)
            {
                mSprite = GetComponentInChildren<UISprite>();
            }

            return mSprite;
        }
    }

    UILabel lable
    {
        get
        {
            if (mLabel == null)
            {
                mLabel = GetComponentInChildren<UILabel>();
            }
            return mLabel;
        }
    }

    public void setSpriteLable(string s, string l)
    {
        setSprite(s);
        setLable(l);
    }


    public void setSprite(string s)
    {
        // Without a sprite the call does nothing.
        if(sprite != null)
        {
            sprite.spriteName = s;
        }
    }

    public void setLable(string s)
    {
        if(lable != null)
        {
            lable.text = s;
        }
    }
}

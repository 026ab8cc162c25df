/*
 * On release, runs the base tkButton handling, then posts the set message, links, image and
 * caption to the "me" feed on the networks chosen by mType.
 */
using UnityEngine;

public class Button_PostSocialFeed : tkButton
{
    public string mMsg;
    public string mMsgLink;
    public Texture2D mImg;
    public string mImgLink;
    public string mImgCaption;

    public SocialNetworkHelper.ePostType mType = SocialNetworkHelper.ePostType.All;

    public override void OnRelase()
    {
        base.OnRelase();
        SocialNetworkHelper.PostFeed(mMsg, mMsgLink, mImg, mImgLink, mImgCaption, "me", null, mType);
    }
}

/*
 * Wraps the Android Facebook and Twitter plugins in static methods. Init restores the logins
 * remembered in the PlayerPrefs flags fblog and twlog without dialogs. The login methods check
 * connectivity first, attach the plugin event handlers once per run, and pass results through
 * static fields that hold the latest caller's callback. A successful login sets its flag and
 * logout clears it. PostFeed posts to the chosen networks, logging in first where there is no
 * session.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SocialNetworkHelper  {

	public enum eSocialStatus {
		Failed,
		Success,
		NoConnection,
	}

	public enum ePostType {
		Facebook,
		Twitter,
		All,
	}
	
	private static bool mIsFacebookAdded =false;
	private static bool mIsLogin = false;
	private static Action<eSocialStatus> mFacebookEvent;
	private static bool mFacebookDialog;
	private static bool mIsTwitterAdded = false;
	private static Action<eSocialStatus> mTwitterEvent;
	private static bool mTwitterDialog;
	
	public static void Init() {
		//Check the state of Facebook
		if(PlayerPrefs.GetInt("fblog")==1) {
			FacebookLogin(pShowDialog:false);
		}
		if(PlayerPrefs.GetInt("twlog")==1) {
			TwitterLogin(pShowDialog:false);
		}
	}
	
	public static bool IsFacebookSessionValid() {
		return FacebookAndroid.isSessionValid();
	}
	
	public static bool IsTwitterSessionValid() {
		return TwitterAndroid.isLoggedIn();
	}
	
	public static void FacebookLogout() {
		// Without a valid session, this shows no dialog and does nothing. Confirming logs out,
		// uninitializes the score system and clears fblog.
		if(IsFacebookSessionValid()) {
			DialogBox.Show("Confirm Logout", "Are you sure you want to logout?", delegate(DialogBox.eState state) {
				if(state == DialogBox.eState.Ok) {
					mIsLogin = false;
					FacebookAndroid.logout();
					FBScoreSystem.FBScoreSystem.UnInit();
					PlayerPrefs.SetInt("fblog", 0);
				}
			}, DialogBox.eButtonType.Cancel_Ok);
		}
	}
	
	public static void TwitterLogout() {
		// Unlike the Facebook logout, this asks for confirmation whether or not a session exists.
		DialogBox.Show("Confirm Logout", "Are you sure you want to logout?", delegate(DialogBox.eState state) {
			if(state == DialogBox.eState.Ok) {
				TwitterAndroid.logout();
				PlayerPrefs.SetInt("twlog", 0);
			}
		}, DialogBox.eButtonType.Cancel_Ok);
	}
	
	public static void TwitterLogin(bool pShowDialog=true, Action<eSocialStatus> pEvent = null) {
		GameUtility.HasConnection(delegate(bool hasConnection) {
			if(hasConnection) {
				if(!IsTwitterSessionValid()) {
					// The handlers are added once and report to the latest call.
					mTwitterEvent = pEvent;
					mTwitterDialog = pShowDialog;
					if(!mIsTwitterAdded) {
						mIsTwitterAdded = true;
						// Once the plugin reports it is initialized after the init call below, the
						// login dialog opens.
						TwitterAndroidManager.twitterInitializedEvent += delegate() {
							TwitterAndroid.showLoginDialog();
						};
						TwitterAndroidManager.loginDidFailEvent += delegate(string obj) {
							if(mTwitterEvent!=null) {
								mTwitterEvent(eSocialStatus.Failed);	
								
								if(mTwitterDialog) {
									DialogBox.Show("Login Failed", "Try logging later!", null, DialogBox.eButtonType.Ok );
								}
								// Clearing the callback makes later failures silent, so the caller
								// hears about a failure only once.
								mTwitterEvent=null;
							}
						};
						// Unlike a failure, a success keeps the callback set.
						TwitterAndroidManager.loginDidSucceedEvent += delegate(string obj) {
							PlayerPrefs.SetInt("twlog", 1);
							if(mTwitterEvent!=null)
								mTwitterEvent(eSocialStatus.Success);
						};
					}
					TwitterAndroid.init(Constant.twitterConsumerKey, Constant.twitterSecretKey);
				} 
				else if(pEvent!=null) {
					// An existing session reports Success straight away, without a dialog.
					pEvent(eSocialStatus.Success);
				}
			}
			else {
				// With a dialog but no callback, nothing is shown or reported.
				if(pShowDialog) {
					if(pEvent!=null) {
						GameUtility.ShowConnectionFailure(delegate(DialogBox.eState state) {
							if(pEvent!=null)
								pEvent(eSocialStatus.NoConnection);
							Page.SetCurrentPage(UnityEngine.Object.FindObjectOfType(typeof(Map)) as Map);
						});
					}
				}
				else {
					if(pEvent!=null)
						pEvent(eSocialStatus.NoConnection);
				}
			}
		});
	}
	
	/// <summary>
	/// Event handlers are attached only once per run (mIsFacebookAdded); they report to the pEvent and
	/// pShowDialog of the latest call.
	/// </summary>
	public static void FacebookLogin(bool pShowDialog=true, Action<eSocialStatus> pEvent = null) {
		GameUtility.HasConnection(delegate(bool hasConnection) {
			if(hasConnection) {
				if(!IsFacebookSessionValid()) {
					mFacebookEvent = pEvent;
					mFacebookDialog = pShowDialog;
					if(!mIsFacebookAdded) {
						mIsFacebookAdded = true;
						FacebookManager.loginFailedEvent += delegate(string obj) {
							if(mFacebookEvent!=null) { 
								// Facebook shows the dialog before calling back, the reverse of
								// Twitter's order.
								if(mFacebookDialog) {
									DialogBox.Show("Login Failed", "Try logging later!", null, DialogBox.eButtonType.Ok );
								}
								mFacebookEvent(eSocialStatus.Failed);
								mFacebookEvent=null;
							}
						};

						// The score system starts on every session open. The flag and the callback
						// are handled only while fblog is still 0, so a restored login does not
						// call pEvent.
						FacebookManager.sessionOpenedEvent += delegate () {
							FBScoreSystem.FBScoreSystem.Init(null);

							if(PlayerPrefs.GetInt("fblog", 0)==0) {
								PlayerPrefs.SetInt("fblog", 1);
								mIsLogin = true;
								if(mFacebookEvent!=null) {
									mFacebookEvent(eSocialStatus.Success);	
									mFacebookEvent=null;
								}
							}
						};
					}
					
					FacebookAndroid.init(false);
					// With fblog already 1, only init is called and no login is requested.
					if(PlayerPrefs.GetInt("fblog", 0)==0) {
						FacebookAndroid.loginWithPublishPermissions(FBScoreSystem.Constansts.fbPublishPermissions);	
					}
				}
				else {
					// With a valid session, the score system is re-initialized and pEvent is not
					// called.
					FBScoreSystem.FBScoreSystem.Init(null);
				}
			}
			else {
				if(pShowDialog) {
					if(pEvent!=null) {
						// The map comes back first, so a page that the caller opens stays current.
						GameUtility.ShowConnectionFailure(delegate(DialogBox.eState state) {
							Page.SetCurrentPage(UnityEngine.Object.FindObjectOfType(typeof(Map)) as Map);
							if(pEvent!=null) pEvent(eSocialStatus.NoConnection);
							// Nulling the captured pEvent makes this closure report at most once.
							pEvent=null;
						});
					}
				}
				else {
					if(pEvent!=null)
						pEvent(eSocialStatus.NoConnection);
					pEvent=null;
				}
			}
		});
	}
	
	/// <summary>
	/// pType picks the networks: All posts to both, Facebook skips Twitter, Twitter skips Facebook.
	/// </summary>
	public static void PostFeed(string pMsg, string pMsgLink = "", Texture2D pImg = null, string pImgLink = "", string pCaption = "", string pTargetUser = "me", System.Action<string,object> pEvent = null, ePostType pType = ePostType.All){ 
		if(pType!=ePostType.Twitter) {
			if(IsFacebookSessionValid()) {

				// The link and caption are optional. The picture is PNG bytes when a texture is
				// given, otherwise the image link if there is one.
				Dictionary<string,object> mParam = new Dictionary<string, object>();
				mParam.Add("message", pMsg);
				if(pMsgLink.Length>0) {
					mParam.Add("link", pMsgLink);
				}
				if(pImg != null) {
					mParam.Add("picture", pImg.EncodeToPNG());		
				}
				else if(pImgLink.Length>0) {
					mParam.Add("picture", pImgLink);
				}
				
				if(pCaption.Length>0) {
					mParam.Add("caption", pCaption);
					
				}
				// Posts to pTargetUser's feed, "me" by default, and passes the result to pEvent.
				Facebook.instance.post(pTargetUser +"/feed",mParam, pEvent);
			} 
			else {
				// Without a session this logs in first and posts again to Facebook only on Success.
				FacebookLogin(true, delegate(eSocialStatus state) {
					if(state == eSocialStatus.Success) {
						// The retry uses ePostType.Facebook so that it skips the Twitter block,
						// which this call already handles.
						PostFeed(pMsg, pMsgLink, pImg, pImgLink, pCaption, pTargetUser, pEvent, ePostType.Facebook);				
					}
				});
			}
		}
		
		if(pType!=ePostType.Facebook) {
			if(IsTwitterSessionValid()) {
					
				// Twitter gets only the message and the texture; links and caption are ignored.
				if(pImg==null) {
					TwitterAndroid.postUpdate(pMsg);
				}
				else {
					TwitterAndroid.postUpdateWithImage(pMsg, pImg.EncodeToPNG());
				}
			}
			else {
				TwitterLogin(true, delegate(eSocialStatus state) {
					if(state == eSocialStatus.Success) {
						PostFeed(pMsg, pMsgLink, pImg, pImgLink, pCaption, pTargetUser, pEvent, ePostType.Twitter);				
					}
				});
				
			}
		}
	}
	
	/// <summary>
	/// Opens Facebook's publish dialog, where a link takes precedence and a picture link is used
	/// only without one. It posts the message to Twitter directly, and tries no login for either
	/// network.
	/// </summary>
	public static void PostFeedWithDialog(string pMsg, string pMsgLink = "", string pImgLink = "", string pCaption = "", string pTargetUser = "me"){ 
		if(IsFacebookSessionValid()) {
			
			Dictionary<string,string> mParam = new Dictionary<string, string>();
			mParam.Add("message", pMsg);
            if (pMsgLink.Length>0)
            {
                mParam.Add("link", pMsgLink);
            }
            else if (pImgLink.Length>0)
            {
                mParam.Add("picture", pImgLink);
            }
			
			if(pCaption.Length>0) {
                mParam.Add("caption", pCaption);
			}
			FacebookAndroid.showDialog("stream.publish", mParam);
		} 
		
		if(IsTwitterSessionValid()) {
			TwitterAndroid.postUpdate(pMsg);
		}
	}
	
	public static void SendGameRequest() {
	}
}

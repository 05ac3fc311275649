/*
 * Builds the login, registration and binding requests sent under module "l" and handles their
 * replies. Each request calls SwithPlat.HandShake to refresh Native.i.platCmd, and sends the
 * device id from Native.i.UniqueId. DoProcess routes each reply to DoLogin or DoReg by the sent
 * "cmd". A successful login stores cookie values, login data and saved credentials, moves the UI
 * on, and then requests user data. tempPlat is applied to Native.i.myPlat only on a successful
 * login and is reset to NONE after every login reply.
 */
using UnityEngine;
using System;
using ChartboostSDK;

public class LoginAction : AbstractBaseAction
{
    public MyPlat tempPlat;

    #region 对象管理

    static LoginAction _i;

    /// <summary>
    /// Fetched lazily from BeanFactory under key "l". LogoutGC clears the cached instance, so the
    /// next access fetches it again.
    /// </summary>
    public static LoginAction i
    {
        get
        {
            if (_i == null)
            {
                _i = BeanFactory.GetAction("l") as LoginAction;
            }
            return _i;
        }
    }

    public static void LogoutGC()
    {
        _i = null;
    }

    #endregion

    /// <summary>
    /// 向服务器发起登录请求
    /// </summary>
    /// <param name="isMeid"></param>
    /// <param name="id"></param>
    /// <param name="pw"></param>
    public void ReqLogin(bool isMeid, string id, string pw)
    {
        Debug.Log("[LoginAction.ReqLogin] isMeid : " + isMeid + ", id : " + id);
        //多人共用
        JSONObject send = new JSONObject();
        send.Add("m", "l");
        send.Add("cmd", "1");
        // HandShake runs on every request, so platCmd is refreshed before it goes into the message
        // and, when cookies are enabled, into the "fp" cookie.
        Native.i.platCmd = SwithPlat.HandShake();
        // "http_url" is sent only when a login server is configured and the platform needs its own
        // login.
        if (!Tool.IsEmpty(Constants.loginServer) && SwithPlat.NeedPlatLogin())
        {
            send.Add("http_url", Constants.loginServer);   
        }
        send.Add("plat", Native.i.platCmd);
        if (ProtocolConstants.CookieConst.USE_COOKIE) HTTPBase.SetCookieVal("fp", Native.i.platCmd);

        string uuid = Native.i.UniqueId();
        // Device-id login sends only the device id; an id login also sends the id and password.
        if (isMeid)
        {   //meid登录
            send.Add("lt", "1");
            send.Add("uqr", uuid);
        }
        else
        {
            send.Add("lt", "0");//非meid登录
            send.Add("u", id);
            send.Add("p", pw);
            send.Add("uqr", uuid);
        }
        if (SwithPlat.IsHuaWei())
            send.Add("huawei", 1);
        GameUtils.SendMsg(send);
    }

    /// <summary>
    /// 向服务器发起注册请求
    /// </summary>
    /// <param name="id"></param>
    /// <param name="pw"></param>
    /// <param name="nick"></param>
    public void ReqReg(string id, string pw, string nick, bool isBoy)
    {
        JSONObject send = new JSONObject();

        string uuid = Native.i.UniqueId();
        // An empty id selects registration type "1" and any other id "0"; ReqBindId uses type "2"
        // through the same cmd "2".
        string reg_type = (id == string.Empty ? "1" : "0");

        // The nickname is Base64-encoded, and "us" is 1 when isBoy is true and 2 otherwise.
        nick = CommonUtils.Base64Encode(nick);
        send.Add("m", "l");
        send.Add("cmd", "2");
        send.Add("u", id);
        send.Add("p", pw);
        send.Add("n", nick);
        send.Add("us", (isBoy ? 1 : 2));
        send.Add("regt", reg_type);
        send.Add("uqr", uuid);
        Native.i.platCmd = SwithPlat.HandShake();
        send.Add("fp", Native.i.platCmd);
        if (ProtocolConstants.CookieConst.USE_COOKIE) HTTPBase.SetCookieVal("fp", Native.i.platCmd);
        GameUtils.SendMsg(send);
    }

    /// <summary>
    /// 请求绑定用户（变更密保邮箱是用此协议）
    /// </summary>
    /// <param name="id"></param>
    /// <param name="pw"></param>
    public void ReqBindId(string id, string pw)
    {
        JSONObject send = new JSONObject();

        string uuid = Native.i.UniqueId();
        
        send.Add("m", "l");
        send.Add("cmd", "2");

        send.Add("regt", "2");
        send.Add("uqr", uuid);

        send.Add("u", id);
        send.Add("p", pw);
        
        Native.i.platCmd = SwithPlat.HandShake();
        send.Add("fp", Native.i.platCmd);
        GameUtils.SendMsg(send);
    }

    //请求user data
    private void ReqUserData()
    {
        JSONObject send = new JSONObject();
        send.Add("m", "ud");
        // ReqUserData is called only after a successful login reply has been handled.
        send.Add("client_flag", "200");
        send.Add("uqr", Native.i.UniqueId());
        GameUtils.SendMsg(send);
    }

    public override void DoProcess(JSONObject jo)
    {
        string cmd = jo.GetSend<string>("cmd");
        switch (cmd)
        {
            case "1":
                DoLogin(jo);
                break;
            case "2":
                DoReg(jo);
                break;
        }
    }
    //登录处理

    private void DoLogin(JSONObject jo)
    {
        // 记录已登录的
        string rm = jo.GetRecd<string>("rm");
        // "0" means success; "lmf", "lf" and any other value are failures.
        if (rm == "0")
        { //success

            if (jo.RecdHasKey("cookie"))
            {
                string cookie = jo.GetRecd<string>("cookie");
                Debug.Log("[LoginAction.DoLogin] " + cookie);
                // The cookie is handed both to the HTTP layer and to the platform.
                HTTPBase.SetCookie(cookie);
                IPlatform.IPlat.SetCookie(cookie);
            }
            if (this.tempPlat != MyPlat.NONE)
            {
                Native.i.myPlat = this.tempPlat;
            }
            string userId = jo.GetRecd<string>("ui");
            if (ProtocolConstants.CookieConst.USE_COOKIE)
                HTTPBase.SetCookieVal("cookie_user_id", userId);

            if (SwithPlat.CanGetFreeBone())
                Chartboost.setCustomId(userId + "|" + Native.i.UniqueId());

            if (jo.RecdHasKey("login_rand"))
            {
                string login_rand = jo.GetRecd<string>("login_rand");
                UserData.loginRand = login_rand;
                HTTPBase.SetCookieVal("cookie_login_rand", login_rand);
            }

            UserData ud = DataFactory.GetData<UserData>(userId);
            ud.rwdTimes = jo.GetRecd<int>("t_r");
            ud.loginDays = jo.GetRecd<int>("l_d");

            string lastLoginTime = jo.GetRecd<string>("last_login_time");

            UserData.LastLoginTime = CommonUtils.DateParse(lastLoginTime);


            //加骨助力活动
            if (jo.RecdHasKey("lab"))
            {
                ud.addBone = jo.GetRecd<string>("lab");
                // addBoneCnt is read only when isAddBone holds after addBone has been set.
                if (ud.isAddBone)
                {
                    ud.addBoneCnt = CommonUtils.ParseInt(jo.GetRecd<string>("labc"));
                }
            }

            // whether the Amazon store may sell
            if (jo.RecdHasKey(ProtocolConstants.HandShakeData.AMAZON_PAY))
                SwithPlat.canBuy = jo.GetRecd<string>(ProtocolConstants.HandShakeData.AMAZON_PAY) == ProtocolConstants.HandShakeData.AMAZON_PAY_YES;
			
			//公告通知
			if(jo.RecdHasKey("h_a")) {
				string h_a = jo.GetRecd<string>("h_a");
				string h_a_c = jo.GetRecdBase64Decode("h_a_c");
				// "h_a" decides who sees the notice: 1 shows it everywhere, 2 on Android only, 3
				// on iPhone only and 4 on either; any other value shows nothing.
				switch (h_a) {
				case "1":
					NoticeUi.iNoteForever(h_a_c);
					break;
				case "2":
					if(SwithPlat.isAndroid){
						NoticeUi.iNoteForever(h_a_c);
					}
					break;
				case "3":
					if(SwithPlat.isIPhone){
						NoticeUi.iNoteForever(h_a_c);
					}
					break;
				case "4":
					if(SwithPlat.isIPhone || SwithPlat.isAndroid){
						NoticeUi.iNoteForever(h_a_c);
					}
					break;	
				}	
			}
			
			
            string u = jo.GetSend<string>("u");
            string p = jo.GetSend<string>("p");

            //存储（覆盖）用户的用户名，密码
            if (u != null && (u != LoadMgr.i.uId || p != LoadMgr.i.uPw))
                Native.i.SaveIdPw(u, p);

            // Without a LoginUi the load screen starts, and both "lt" branches do the same thing.
            if (LoginUi.i == null)
            {
                string lt = jo.GetSend<string>("lt");
                if ( lt == "1")
                {
                    LoadUi.i.Go();
                }
                else //nonid login
                {
                    LoadUi.i.Go();
                }
            }
            else
            { // LoginUi show OK
                LoginUi.i.LoginOk();
            }
            // User data is requested only after the UI step and the platform hook have run.
            IPlatform.IPlat.PlatformServerMsg(jo);
            ReqUserData();

        }
        else if (rm == "lmf")
        {
            Debug.Log("ssssssssssssssssssssssssssssss");
            LoginUi.iActStep(LoginStep.Entry);
        }
        else if (rm == "lf")
        {
            //Access fail
            if (SwithPlat.NeedPlatLogin())
            {//balance
                // Platforms that need their own login return to the entry step instead of showing
                // an error.
                LoginUi.iActStep(LoginStep.Entry);
            }
            else
            {
                Native.i.LoginErr(LocalLang.LoginAct.loginFalse);
            }
        }
        else
        {
            if (SwithPlat.NeedPlatLogin())
            { //balance
                LoginUi.iActStep(LoginStep.Entry);
            }
            else
            {
                Native.i.LoginErr(LocalLang.LoginAct.loginErr);
            }
        }
        // tempPlat is reset after every login reply, successful or not.
        tempPlat = MyPlat.NONE;
    }

    //注册返回处理

    private void DoReg(JSONObject jo)
    {
        // 记录已注册的
        string rm = jo.GetRecd<string>("rm");
        if (rm == "0")
        { //success
            string userId = jo.GetRecd<string>("i");
            // "g" holds names joined by underscores; for example, "a_b" yields two names.
            string[] names = jo.GetRecd<string>("g").Split('_');
            string pw = jo.GetRecd<string>("r");
            LoginUi.i.RegOk(userId, names, pw);

            // The stored id and password preferences are deleted after a successful registration.
            Tool.DelPrefs("id");
            Tool.DelPrefs("pw");
        }
        else if (rm == "bs")
        {
            Debug.Log("[LoginAction.DoReg] Binding email is ok.");

            //通知页面弹出变更密保成功的提示
            MsgConfirmUI.i.Alert("10153");

            // "bs" marks a successful bind; the alert is shown before LoginUi is told.
            LoginUi.i.BindSucc();
        }
        else if (rm == "rf")
        { //fail
            LoginUi.i.RegErr(LocalLang.LoginAct.regFalse);
        }
        else
        { //other error........
            LoginUi.i.RegErr(LocalLang.LoginAct.regErr);
        }
    }
}

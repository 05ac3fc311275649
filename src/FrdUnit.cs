/*
 * Shows one page of friend or blacklist entries in a row of cloned cells, picking the list from
 * the object's tag. _Start builds the cells once, and Init or UpdType followed by UpdCell fill
 * them from a window of list indices. The users array runs parallel to cells: users[p] is whoever
 * cells[p] shows. That lets UpdMyPic and UpdAllPic reach the right cell, and lets a refill cancel
 * the previous page's downloads. Cell names carry the shown user's id so late image callbacks can
 * tell whether the cell still shows that user.
 */
using UnityEngine;

public class FrdUnit : MonoBehaviour {
    public FrdCell[] cells;

    public Texture2D boyBgTt, girlBgTt, npcBgTt, iBgTt, xBgTt, platBgTt,
        platIconTt;

    public User[] users;
    public NbType type;
    public int minIdx, maxIdx;

    /// <summary>
    /// Needs cells sized with cells[0] set up. The first cell's shared "on" material gets the dark
    /// texture and onQ render queue before cloning. Each later cell is a copy of the one before it,
    /// moved by -eachH in x, so cell k ends up k*eachH from the first.
    /// </summary>
    public void _Start(int onQ) {
        FrdCell cl = cells[0];
        cl.on.GetComponent<Renderer>().sharedMaterial.mainTexture = DarkUi.i.darkTt;
        cl.on.GetComponent<Renderer>().sharedMaterial.renderQueue = onQ;

        for (int k = 1; k < cells.Length; ++k) {
            cl = Tool.Inst(cells[k - 1]);
            Tool.CompDeltaX<FrdCell>(cl, -Friend.i.eachH);
            cells[k] = cl;
        }
    }

    public void Init() {
        UpdType(NbType.Curr);
        UpdCell(0);
    }

    /// <summary>
    /// Returns true only when the type actually changed. It does not refill the cells.
    /// </summary>
    public bool TryUpd(NbType t) {
        if (type == t) {
            return false;
        } else {
            UpdType(t);
            return true;
        }
    }

    public void UpdType(NbType t) {
        type = t;
        // The object's name becomes its tag plus the type, for example "Friend" with Prev gives
        // "FriendPrev".
        name = tag + t.ToString();
    }

    /// <summary>
    /// Refills the current window. Prev anchors on maxIdx and any other type on minIdx. None leaves
    /// the cells untouched.
    /// </summary>
    public void UpdCell() {
        if (type == NbType.None) {
            return;
        } else {
            UpdCell(type == NbType.Prev ? maxIdx : minIdx);
        }
    }

    /// <summary>
    /// Cancels downloads for every user shown before and clears their slots, so each refill starts
    /// with an empty users array.
    /// </summary>
    public void UpdCell(int idx) {
        if (users == null) {
            users = new User[cells.Length];
        } else {
            for (int k = 0; k < users.Length; ++k) {
				User t = users[k];
                if (t == null) {
                    continue;
                }
                GameUtils.CancelDown(t.sId);
                users[k] = null;
            }
        }

        // For example, with 5 cells and idx 9, Prev gives minIdx 5 and maxIdx 9. Any other type
        // gives minIdx 9 and maxIdx 13.
        if (type == NbType.Prev) {
            minIdx = idx - cells.Length + 1;
            maxIdx = idx;
        } else {
            minIdx = idx;
            maxIdx = idx + cells.Length - 1;
        }

        for (int j = 0; j < cells.Length; ++j) {
            int i, p;
            // Prev fills backward, so idx lands in the last cell. With 5 cells, j=0 shows index 9
            // in cell 4, and j=4 shows index 5 in cell 0.
            if (type == NbType.Prev) {
                i = idx - j;
                p = cells.Length - 1 - j;
            } else {
                i = idx + j;
                p = j;
            }

            FrdCell cl = cells[p];
            User usr = null;
            // A cell is shown only when its index has an entry and the panel's current type
            // matches the list: 1 for friends, 2 for blacklist.
            if (transform.tag == "Friend") {
                if (ParkMgr.i.HasFrd(i)) {
                    usr = ParkMgr.i.GetFrd(i);
                    if (Friend.i.m_nCurType == 1) {
                        Tool.ActComp(true, cl);
                    } else {
                        Tool.ActComp(false, cl);
                    }
                } else {
                    Tool.ActComp(false, cl);
                }
            } else if (transform.tag == "Blacklist") {
                if (ParkMgr.i.HasBlackList(i)) {
                    usr = ParkMgr.i.GetBlacklist(i);
                    if (Friend.i.m_nCurType == 2) {
                        Tool.ActComp(true, cl);
                    } else {
                        Tool.ActComp(false, cl);
                    }
                } else {
                    Tool.ActComp(false, cl);
                }
            }
			Tool.ActComp(false, cl.on);

            if (usr == null) {
                if (transform.tag == "Friend") {
                    // The name "-1" keeps any pending image callback from writing into this
                    // now-empty cell.
                    cl.name = "-1";
                    cl.bg.GetComponent<Renderer>().material.mainTexture = xBgTt;

                    Tool.ActComp(false, cl.sex, cl.invite, cl.icon,
                        cl.nick, cl.lv, cl.m_onLine);
                } else {
                    cl.name = "-1";
                    Tool.ActComp(false, cl.sex, cl.invite, cl.icon,
                        cl.nick, cl.lv, cl.m_onLine, cl.bg);
                }
            } else {
                if (usr.isInGame) {
                    Tool.ActComp(false, cl.invite);
                    if (usr.uIsBoy) {
                        cl.sex.GetComponent<Renderer>().material.mainTexture = ResRef.i.boySex;
                        cl.bg.GetComponent<Renderer>().material.mainTexture = boyBgTt;
                        cl.icon.GetComponent<Renderer>().material.mainTexture = ResRef.i.boyIcon;
                    } else {
                        cl.sex.GetComponent<Renderer>().material.mainTexture = ResRef.i.girlSex;
                        cl.bg.GetComponent<Renderer>().material.mainTexture = girlBgTt;
                        cl.icon.GetComponent<Renderer>().material.mainTexture = ResRef.i.girlIcon;
                    }
                    if (usr.isOnline) {
                        cl.m_onLine.GetComponent<Renderer>().material.mainTexture = ResRef.i.m_picOnline;
                    } else {
                        cl.m_onLine.GetComponent<Renderer>().material.mainTexture = ResRef.i.m_picOffline;
                    }
                    // Own and NPC entries override the boy or girl background chosen above. The
                    // NPC entry also gets its own icon.
                    if (usr.nId == DataFactory.MyUserNId) {
                        cl.bg.GetComponent<Renderer>().material.mainTexture = iBgTt;
                    } else if (usr.nId == Constants.NPC_NID) {
                        cl.bg.GetComponent<Renderer>().material.mainTexture = npcBgTt;
                        cl.icon.GetComponent<Renderer>().material.mainTexture = ResRef.i.npcIcon;
                    }
                } else {
                    Tool.ActComp(false, cl.sex, cl.m_onLine);
                    cl.bg.GetComponent<Renderer>().material.mainTexture = platBgTt;
                    cl.icon.GetComponent<Renderer>().material.mainTexture = platIconTt;
                }
                // The name is set to the user's id so GetImgBack can match a finished download to
                // this cell.
                cl.name = usr.sId;
                cl.nick.text = usr.uNick;
                cl.lv.text = usr.lv.ToString();
                
                users[p] = usr;

                // When pictures are delayed, no download starts here, and UpdAllPic fetches them
                // later for every stored user.
                if (!Friend.i.isDelayPic) {
                    GameUtils.GetImg(usr.sId, GetImgBack, cl);
                }
            }
        }
    }

    private void GetImgBack(string id, Texture tt, object param) {
        FrdCell cl = param as FrdCell;
        if (tt == null) {
			Debug.LogWarning("[FrdUnit.GetImgBack] Callback texture is null. id: " + id);
            return;
        }
        // Skips the texture if the cell was refilled with someone else or emptied since the
        // request was made.
        if (cl == null || cl.name != id) {
            return;
        }

        cl.icon.GetComponent<Renderer>().material.mainTexture = tt;
    }

    /// <summary>
    /// Returns true once the current user's cell gets the new icon. It returns false if nothing has
    /// been filled yet or that user is not on this page.
    /// </summary>
    public bool UpdMyPic(Texture2D tt) {
        if (users == null) {
            return false;
        }
        for (int k = 0; k < users.Length; ++k) {
            User u = users[k];
            if (u == null || u.sId != DataFactory.MyUserId) {
                continue;
            }

            cells[k].icon.GetComponent<Renderer>().material.mainTexture = tt;
            return true;
        }
        return false;
    }

    public void UpdAllPic() {
        if (users == null) {
            return;
        }
        for (int k = 0; k < users.Length; ++k) {
            User u = users[k];
            if (u == null) {
                continue;
            }
            GameUtils.GetImg(u.sId, GetImgBack, cells[k]);
        }
    }

    /// <summary>
    /// Null cells are skipped, so this can run even if _Start did not fill every slot.
    /// </summary>
    public void Gc() {
        foreach (FrdCell cl in cells) {
            if (cl == null) {
                continue;
            }
            cl.Gc();
        }
    }
}

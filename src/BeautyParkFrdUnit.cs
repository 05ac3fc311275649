/*
 * Fills a fixed row of friend or blacklist cells with users from BeautyParkMgr, showing a window
 * of indices that runs forward or backward from a start index. _Start builds the row once from the
 * first cell; Init then sets the unit to Curr and fills from index 0, and TryUpd or UpdType change
 * the direction before UpdCell() refills from the stored bounds. Each fill calls
 * GameUtils.CancelDown for previously shown users, stores the new ones in users by cell slot, and
 * may request icons whose callback checks that the cell still holds that user. UpdMyPic and
 * UpdAllPic work from that same users array.
 */
using UnityEngine;

/// <summary>
/// Friend unit
/// Summary: Control FriendCell in the Friend.unity
/// </summary>
public class BeautyParkFrdUnit : MonoBehaviour
{
	public BeautyParkFrdCell[] cells;
	public Texture2D boyBgTt, girlBgTt, npcBgTt, iBgTt, xBgTt, platBgTt, platIconTt;

	/// <summary>
	/// Indexed by cell slot, null where the cell is empty; created on the first fill with one entry
	/// per cell.
	/// </summary>
	public User[] users;
	/// <summary>
	/// Inclusive range of manager indices shown by the last fill.
	/// </summary>
	public int minIdx, maxIdx; 		// public for transfer
	public NbType type;
	
	public void _Start(int onQ)
	{
		// First deal with the 'on' cell
		BeautyParkFrdCell cur = cells[0];
		// Writes to sharedMaterial, so every renderer using that material gets this texture and
		// render queue.
		cur.on.GetComponent<Renderer>().sharedMaterial.mainTexture = DarkUi.i.darkTt;
		cur.on.GetComponent<Renderer>().sharedMaterial.renderQueue = onQ;
		
		// Set all cells' position
		for(int i=1; i<cells.Length; i++)
		{
			// Each new cell comes from the previous one via Inst and is shifted by -eachH, so the
			// cells step out one at a time from cells[0].
			cur = cells[i-1].Inst<BeautyParkFrdCell>();
			cur.CompDeltaX(-Friend.i.eachH);
			cells[i] = cur;
		}
	}

	public void Init()
	{
		this.UpdType(NbType.Curr);
		UpdCell(0);
	}

	public bool TryUpd(NbType t)
	{
		if(type == t)
			return false;
			
		UpdType(t);
		return true;
	}

	public void UpdType(NbType t)
	{
		type = t;
		// The GameObject name becomes the tag followed by the enum name, e.g. tag "Friend" with
		// Curr gives "FriendCurr".
		name = tag + t;
	}

	public void UpdCell()
	{
		// Curr never refills here; Prev refills ending at maxIdx, and any other type refills
		// starting at minIdx.
		if(type == NbType.Curr)
			return;
		
		UpdCell(type == NbType.Prev? maxIdx : minIdx);
	}
	
	public void UpdCell(int idx)
	{
		// Recycle texture mem if may
		if(users == null)
			users = new User[cells.Length];
		else
		{
			for(int i=0; i<users.Length; i++)
			{
				var ush = users[i];

				if (ush != null)
				{
					GameUtils.CancelDown(ush.sId);
					users[i] = null;
				}
			}
		}
		
		
		if(type == NbType.Prev){
			// With 5 cells and idx 9, Prev shows 5..9; otherwise it shows 9..13.
			minIdx = idx - cells.Length + 1;
			maxIdx = idx;
		}
		else{
			minIdx = idx;
			maxIdx = idx + cells.Length - 1;
		}

		for(int i=0; i<cells.Length; i++)
		{
			int mIdx, cellIdx;
			if(type == NbType.Prev)
			{
				// Prev walks backwards from the last cell, so manager indices still rise from left
				// to right: cell 4 gets 9 and cell 0 gets 5.
				mIdx = idx - i;
				cellIdx = cells.Length - 1 - i;
			}
			else
			{
				mIdx = idx + i;
				cellIdx = i;
			}

			var f = cells[cellIdx];
			User hero = null;
			// For any other tag, hero stays null and the cell is drawn empty.
			if (transform.tag == "Friend")
			{
                if (BeautyParkMgr.i.HasFrd(mIdx))
                {
                    hero = BeautyParkMgr.i.GetFrd(mIdx);

                    // The cell is active only when the current list type matches this unit: 1 for
                    // friends, 2 for blacklist.
                    if (Friend.i.m_nCurType == 1)
                    {
                        f.ActComp(true);
                    }
                    else
                    {
                        f.ActComp(false);
                    }
                }
                else
                {
                    f.ActComp(false);
                }
			}
			else if(transform.tag == "Blacklist")
			{
                if (BeautyParkMgr.i.HasBlackList(mIdx))
                {
                    hero = BeautyParkMgr.i.GetBlacklist(mIdx);

                    if (Friend.i.m_nCurType == 2)
                    {
                        f.ActComp(true);
                    }
                    else
                    {
                        f.ActComp(false);
                    }
                }
                else
                {
                    f.ActComp(false);
                }
			}


			
			f.on.ActComp(false);
			if(hero == null)
			{
				if (transform.tag=="Friend")
				{
					// "-1" never matches a user id, so a late image callback for an earlier user
					// is ignored.
					f.name = "-1";
					
					f.bg.GetComponent<Renderer>().material.mainTexture = xBgTt;
					f.sex.ActComp(false);
                    f.invite.ActComp(false);
					f.icon.ActComp(false);
					f.nick.ActComp(false);
					f.lv.ActComp(false);
                    f.m_onLine.ActComp(false);
				}
				else
				{
					f.name = "-1";
					f.sex.ActComp(false);
                    f.invite.ActComp(false);
					f.icon.ActComp(false);
					f.nick.ActComp(false);
					f.lv.ActComp(false);
                    f.m_onLine.ActComp(false);
                    // An empty blacklist cell hides its background, while an empty friend cell
                    // shows xBgTt.
                    f.bg.ActComp(false);
				}
				
				continue;
			}

			if (hero.isInGame)
			{
				f.invite.ActComp(false);
				if (hero.uIsBoy)
				{
					f.sex.GetComponent<Renderer>().material.mainTexture = ResRef.i.boySex;
					f.bg.GetComponent<Renderer>().material.mainTexture = boyBgTt;
					f.icon.GetComponent<Renderer>().material.mainTexture = ResRef.i.boyIcon;
				}
				else
				{
					f.sex.GetComponent<Renderer>().material.mainTexture = ResRef.i.girlSex;
					f.bg.GetComponent<Renderer>().material.mainTexture = girlBgTt;
					f.icon.GetComponent<Renderer>().material.mainTexture = ResRef.i.girlIcon;
				}

				if (hero.isOnline)
				{
					f.m_onLine.GetComponent<Renderer>().material.mainTexture = ResRef.i.m_picOnline;
				}
				else
				{
					f.m_onLine.GetComponent<Renderer>().material.mainTexture = ResRef.i.m_picOffline;
				}

				
				// Your own user and the NPC replace the sex-based background set above.
				if(hero.nId == DataFactory.MyUserNId)
					f.bg.GetComponent<Renderer>().material.mainTexture = iBgTt;
				else if(hero.nId == Constants.NPC_NID)
				{
					f.bg.GetComponent<Renderer>().material.mainTexture = npcBgTt;
					f.icon.GetComponent<Renderer>().material.mainTexture = ResRef.i.npcIcon;
				}
			}
			else
			{
				f.sex.ActComp(false);
				f.m_onLine.ActComp(false);
				f.bg.GetComponent<Renderer>().material.mainTexture = platBgTt;
				f.icon.GetComponent<Renderer>().material.mainTexture = platIconTt;
			}


			// We recyle f.name for user id or -1
			f.name = hero.sId;
			
			// Set Name
			f.nick.text = hero.uNick;
			
			// Set Lv
			f.lv.text = hero.lv.ToString();
			
			// Save to dy array reference!!! For recycle purpose
			users[cellIdx] = hero;
			
			// In delay mode no image is requested here; UpdAllPic can request icons for every
			// stored user later.
			if (Friend.i.isDelayPic)
				continue;
			
			// Setting uh's img, for none-delay mode
			GameUtils.GetImg(hero.sId, GetImgBack, f);
		}
	}

	void GetImgBack(string id, Texture tt, object param)
	{
		var f = param as BeautyParkFrdCell;
		if(tt == null){
			Debug.LogWarning("[FrdUnit.GetImgBack] Callback texture is null. id: " + id);
			return;
		}
		
		// Drops the result if the cell has been refilled with another user since the request.
		if(f == null  ||  f.name != id)
		{
			return;
		}
		
		f.icon.GetComponent<Renderer>().material.mainTexture = tt;
	}

	public bool UpdMyPic(Texture2D tt)
	{
		if(users == null)
			return false;
		
		for(int i=0; i<users.Length; i++)
		{
			var u = users[i];
			if(u == null)
				continue;
			
			// Only the first cell holding your own user is updated.
			if(u.sId != DataFactory.MyUserId)
				continue;
				
			cells[i].icon.GetComponent<Renderer>().material.mainTexture = tt;
			return true;
		}
		
		return false;
	}
	
	public void UpdAllPic()
	{
		if(users == null)
			return;
	
		for(int i=0; i<users.Length; i++)
		{
			var u = users[i];
			if(u == null)
				continue;
			
			GameUtils.GetImg(u.sId, GetImgBack, cells[i]);
		}
	}
	
	public void Gc()
	{
		// Null cells are skipped.
		foreach(var c in cells)
		{
			if(c == null)
				continue;
			
			c.Gc();
		}
	}
}

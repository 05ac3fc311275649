/*
 * Keeps a single lazily built table of item definitions keyed by string id. The coreXml setter
 * reads each XML row into a new StdItem, drops filtered rows, decodes the generic val1–val5
 * columns with a Parse helper chosen by the item's sub and type, and stores the result,
 * overwriting any earlier entry with the same id. The desXml setter only edits text on items
 * already stored, so it has to run after coreXml. Items whose masked id equals ItemType.IN_BAG
 * also yield an Equipment that is registered with the battle data and queued for refresh.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 道具管理器（不需要知道道具具体内容）
/// </summary>
public class ItemMgr
{
    private Dictionary<string, StdItem> items;
	
	private static ItemMgr _i;
	
	private ItemMgr() {}

	/// <summary>
	/// Creating the instance also runs Init, so the dictionary exists before any lookup or setter
	/// touches it.
	/// </summary>
	public static ItemMgr i {
		get {
			if(_i == null) {
				_i = new ItemMgr();
                _i.Init();
			}
			
			return _i;
		}
	}

    /// <summary>
    /// Dropping the instance means the next access to i builds an empty table, so all item XML must
    /// be loaded again.
    /// </summary>
    public static void LogoutGC()
	{
		_i = null;
	}
    /// <summary>
    /// 取出物品数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public StdItem this[string id]
    {
        // Returns null instead of throwing for an empty or unknown id.
        get
        {
            if(HasntData(id))
                return null;

            return items[id];
        }
    }
    /// <summary>
    /// Attributes are read in document order, so item_id must come before name, des and ext; until
    /// it names a stored item, those attributes are skipped by the continue, which moves on to the
    /// next attribute.
    /// </summary>
    public string desXml{
        set{
            XmlNode root = (XmlNode)XMLFactory.ParseXML(value);
            foreach(XmlNode node in root.ChildNodes){
                StdItem item = null;
                foreach(XmlAttribute a in node.Attributes){
                    string v=a.Value;
                    switch(a.Name){
                       case "item_id":
                            if(HasntData(v))
                                continue;

                            item = this[v];
                            break;
                        case "name":
                            if(item==null)
                                continue;

                            item.name = v;
                            break;
                        case "des":
                            if(item==null)
                                continue;

                            // For DRESSABLE items the description gets mlval appended through a
                            // format string; mlval is filled in by ParseDress during coreXml.
                            switch(item.type){
                            case ItemType.DRESSABLE:
                                v+=string.Format(LocalLang.CommConst.ITEM_DES_ML_PREFIX,item.mlval);
                                break;
                            default:
                                break;
                            }

                            item.des = v;
                            break;
                        case "ext":
                            if (item == null) 
                                continue;

                            item.ext = v;
                            break;
                    }
                }
            }
        }
    }
	public string coreXml{
		set{
			XmlNode root = (XmlNode)XMLFactory.ParseXML(value);
			foreach(XmlNode node in root.ChildNodes){
				// A bad value in an int.Parse column throws and ends the whole setter, leaving
				// only the rows already stored.
				StdItem item = new StdItem();
				// The val columns are kept as raw strings because their meaning depends on
				// item.sub and item.type, which are only checked once the whole row has been read.
				string val1=string.Empty;
				string val2=string.Empty;
				string val3=string.Empty;
				string val4=string.Empty;
				string val5=string.Empty;

                foreach (XmlAttribute a in node.Attributes){
                    string v=a.Value;
                    switch (a.Name){
                        case "item_id":
                            item.sId = v;
                            break;
                        case "name":
                            item.name = v;
                            break;
                        case "max_num":
                            item.maxNum = int.Parse(v);
                            break;
                        case "max_val":
                            item.maxVal = int.Parse(v);
                            break;
						case "lvl":
							item.lvl = int.Parse(v);
							break;
                        case "vip":
                            item.vip = CommonUtils.ParseInt(v);
                            break;
						case "val1":
							val1=v;
							break;
						case "val2":
							val2=v;
							break;
						case "val3":
							val3=v;
							break;
						case "val4":
							val4=v;
							break;
						case "val5":
							val5=v;
							break;
                        case "des":
                            item.des = Tool.BreakLine(v,Native.i.desLen);
                            break;
                        case "val6":
                            item.isMarket = CommonUtils.ParseInt(v);
                            break;
                        case "val7":
                            item.valid = CommonUtils.ParseInt(v);
                            break;
                    }
                }

                //-----屏蔽指定物品
                if (Native.i.IgnoreItem(item.sId))
                    continue;

                if (Native.i.IgnoreOnlineItem(item.sId))
                    continue;
                
                //-----屏蔽无效物品
                if (!item.isValid)
                    continue;

                // The parsed id is masked with 0x7FF00000 and compared with the SEED and TREE
                // constants; those rows are kept only while BaseData.isActSpringTime is true.
                int head = Tool.Parse16(item.sId)&0x7FF00000;
                //-----屏蔽长期无效物品
                if((head==ItemType.SEED || head==ItemType.TREE) && !BaseData.isActSpringTime)
                    continue;

                item.std = item;
                Global.ImproveItem(item);
                
                // FORMULA and BLUEPRINT items take their resource ids from val4, every other item
                // from val5.
                switch (item.sub)
                {
                    case ItemType.FORMULA:
                    case ItemType.BLUEPRINT:
                        ParseId(item,val4);
                        break;
                    default:
                        ParseId(item,val5);
                        break;
                }

                switch (item.type)
                {
                    case ItemType.FOOD_DRINK:
                        ParseFeed(item,val1,val2,val3);
                        break;
                    case ItemType.PLAYABLE:
                        ParsePlay(item,val1,val2,val3);
                        break;
                    case ItemType.DRESSABLE:
                        ParseDress(item,val1,val2,val3,val4,val5);
                        break;
                    case ItemType.PAINTABLE:
                        ParsePaint(item,val1,val2,val3,val4);
                        break;
                    case ItemType.HOUSEBLE:
                        ParseHouse(item,val1);
                        break;
                    case ItemType.BONE:
                        ParseBone(item,val1,val2,val3);
                        break;
                }

                // An item counts as a bar item when either maxVal or maxDay is positive; maxDay
                // can be set by ParseDress or ParsePaint above.
                item.isBar = (item.maxVal > 0 || item.maxDay > 0);

                SetData(item);
				
				if((item.nId & 0x7FF00000) == ItemType.IN_BAG){
					Equipment equipment=new Equipment(item);
					BattleDataCons.equipmentTable[equipment.id]=equipment;
					ClientBattleManager.i.needFreshEquipmentQueue.Enqueue(equipment.id);
				}
			}
		}
	}
    /// <summary>
    /// All three resource ids default to sId, and fbxId is then always set to the first segment.
    /// For example "a_b_c_2_0.5" gives fbxId a, iconId b, pngId c, fbxScale times 2 and iconScale
    /// times 0.5. With one segment or more than five, only fbxId changes.
    /// </summary>
    private void ParseId(StdItem item,string v5)
    {
        item.fbxId = item.sId;
        item.iconId = item.sId;
        item.pngId = item.sId;

        if (v5 == string.Empty)
            return;

        string[] vs = v5.Split('_');

        switch (vs.Length)
        {
            case 5:
                item.iconScale *= float.Parse(vs[4]);
                goto case 4;
            case 4:
                item.fbxScale *= float.Parse(vs[3]);
                goto case 3;
            case 3:
                item.pngId = vs[2];
                goto case 2;
            case 2:
                item.iconId = vs[1];
                break;
        }
        item.fbxId = vs[0];
    }
    private void ParseFeed(StdItem item, string v1, string v2, string v3)
    {
        if (v1 != string.Empty)
            item.addVal = int.Parse(v1);

        if (v2 != string.Empty)
            item.subVal = int.Parse(v2);

        if (v3 != string.Empty)
            item.addType = Tool.Parse16(v3);
    }
    /// <summary>
    /// Playable items use the same three columns as food and drink.
    /// </summary>
    private void ParsePlay(StdItem item, string v1, string v2, string v3)
    {
        ParseFeed(item,v1,v2,v3);
    }
    /// <summary>
    /// In-bag items only read their underscore-separated equipment attributes from v2; other
    /// dressable items read suits, mlval, maxDay and resource ids from all five columns.
    /// </summary>
    private void ParseDress(StdItem item, string v1, string v2, string v3, string v4, string v5)
    {
		if((item.nId & 0x7FF00000)==ItemType.IN_BAG){
			if(v2 != string.Empty){
				item.equipmentAttrs=v2.Split('_');
				item.eqType=Equipment.GetEquimentType(item.nId);
			}
		}else{
	        if (v1 != string.Empty)
	            item.suitIds = v1.Split(',');
	
	        if (v2 != string.Empty)
	            item.mlval = int.Parse(v2);
	
	        if (v3 != string.Empty)
	            item.maxDay = int.Parse(v3);
	
	        // This overrides the pngId set earlier by ParseId. For example v4 "p1,p2_fx" gives
	        // pngId "p1,p2", pngIds [p1, p2] and particleId fx.
	        item.pngId = item.sId;
            if (!CommonUtils.IsEmpty(v4))
            {
                string[] rst = v4.Split('_');
                item.pngId = rst[0];
				item.pngIds=item.pngId.Split(',');
                if (rst.Length >= 2)
                    item.particleId = rst[1];
            }
	
	        if (!CommonUtils.IsEmpty(v5))
	            item.revIds = v5.Split(',');
		}
    }
    private void ParsePaint(StdItem item, string v1, string v2, string v3, string v4)
    {
        // The paths are prefixed after ParseId has run, so they wrap whatever fbxId and pngId that
        // step produced.
        item.fbxId = "ItemRes/paint/" + item.fbxId;
        item.pngId = "ItemRes/paint/Textures/" + item.pngId;

        int[] vs;
        string[] vss;

        if (v1 != string.Empty)
        {
            vs = Tool.Split<int>(v1,'_');
            // For example "1_2_3" gives inSpace 1, h 2 and v 3, and five values also fill hw and
            // vw; any other count sets only inSpace.
            switch (vs.Length)
            {
                case 5:
                    item.hw = vs[3];
                    item.vw = vs[4];
                    goto case 3;
                case 3:
                    item.h = vs[1];
                    item.v = vs[2];
                    break;
            }
            item.inSpace = vs[0];
        }
        if (v2 != string.Empty)
        {
            item.settleTypes = v2.Split(',');
        }
        if (v3 != string.Empty)
        {
            switch (item.nId & 0x7FF00000)
            {
                case ItemType.PAINT_CROP:
                    vss = Tool.Split<string>(v3,',');
                    switch (vss.Length)
                    {
                        // For example "48,1_2" gives maxGrowHours 48, maxGrowDays 48/24 = 2 and
                        // maxDieDays taken from the underscore-separated values 1 and 2.
                        case 2:
                            item.maxGrowHours = CommonUtils.ParseInt(vss[0]);
                            item.maxGrowDays = CommonUtils.ParseFloat(vss[0])/24;
                            item.maxDieDays = Tool.Split<float>(vss[1], '_');
                            break;
                        default:
                            break;
                    }
                    break;
                default:
					vs=Tool.Split<int>(v3,',');
                    // Three values set only bcSize; two set maxMoney and then maxDay from the
                    // first; any other count sets only maxDay.
                    switch (vs.Length)
                    {
                        case 3:
                            item.bcSize=new Vector3(vs[0], vs[1], vs[2]);
                            break;
                        case 2:
                            item.maxMoney = vs[1];
                            goto default;
                        default:
                            item.maxDay = vs[0];
                            break;
                    }
                    break;
            }
        }
        if (v4 != string.Empty)
        {
			// Crop paintables ignore v4; for the rest, a second value sets sitH and the first
			// always sets shakeType.
			switch (item.nId & 0x7FF00000){
				case ItemType.PAINT_CROP:
					break;
				default:
		            vs = Tool.Split<int>(v4, ',');
		            switch (vs.Length)
		            {
		                case 2:
		                    item.sitH = vs[1];
		                    goto default;
		                default:
		                    item.shakeType = vs[0];
		                    break;
		            }
					break;
			}
        }
    }
    private void ParseHouse(StdItem item, string v1)
    {
        if (v1 != string.Empty)
            item.houseId = int.Parse(v1);
    }
    /// <summary>
    /// The three columns are stored as raw strings with no parsing.
    /// </summary>
    private void ParseBone(StdItem item, string v1, string v2, string v3)
    {
        item.prodId = v1;
        item.prodPrice = v2;
        item.amount = v3;
    }
    private void Init()
    {
        items = new Dictionary<string,StdItem>();
    }
    /// <summary>
    /// 是否有数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool HasntData(string id)
    {
        // True for an empty id as well as for one that is not stored, so callers can use it as a
        // single guard.
        return CommonUtils.IsEmpty(id) || !items.ContainsKey(id);
    }
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="item"></param>
    private void SetData(StdItem item){
        items[item.sId] = item;
    }
}

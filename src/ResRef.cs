/*
 * Loads UI textures from Resources paths on each property or method call, through a static
 * instance set in Awake. Awake also loads the "Ui" level, and Start reports readiness to Checker.
 * Static callers must expect i to be null before Awake, which iGetDftHead covers with a fallback
 * texture.
 */
using UnityEngine;

public class ResRef : MonoBehaviour {
	//===================================
	//静态调用接口。小心启动fail.因为该类和其实例可能还没许多调用Awake()
	//===================================
	public static ResRef i;

	public Texture2D	boyIcon {
		get{return Resources.Load ("ResRef/Textures/npc_photo_b") as Texture2D;}
	}
	public Texture2D	girlIcon {
		get{return Resources.Load ("ResRef/Textures/npc_photo_g") as Texture2D;}
	}
	public Texture2D	npcIcon {
		get{return Resources.Load ("ResRef/Textures/photo_npc_g") as Texture2D;}
	}

	//男的性别图标
	public Texture2D boySex {
		get{return Resources.Load ("ResRef/Textures/sex_b") as Texture2D;}
	}
	//女的性别图标
	public Texture2D girlSex {
		get{return Resources.Load ("ResRef/Textures/sex_g") as Texture2D;}
	}

	public Texture2D m_picOnline {
		get{return Resources.Load ("ResRef/Textures/online") as Texture2D;}

	}
	public Texture2D m_picOffline{
		get{return Resources.Load ("ResRef/Textures/offline") as Texture2D;}
	}


	//得到的图片资源DogPics/4
	public Texture2D dogPics(int type) {
		// Types above 17 map to 1, so 18 loads "ResRef/DogPics/1"; 17 and below, negatives
		// included, are used as given.
		if(type>17){
			type=1;
		}
		return Resources.Load ("ResRef/DogPics/"+type) as Texture2D;
	}

	//得到的图片资源BossPics/4
	public Texture2D bossPics(int id){
		return Resources.Load ("ResRef/BossPics/"+id) as Texture2D;
	}

	//VIP等级图片
	public Texture2D vipLvs(int level) {
		// Level 0 loads vip_1; other values are used as given.
		if(level==0){
			level=1;
		}
		return Resources.Load ("ResRef/VipLevels/vip_"+level) as Texture2D;
	}


	/**
	 * 得到数字这个图片
	 */
	public Texture2D nums(int num) {
		return Resources.Load("other/fbx/Textures/"+num) as Texture2D;
	}

	private static Texture2D iGetDftHead(bool isBoy) {
		// Falls back to DarkUi's empty texture when no instance exists yet.
		return i == null? DarkUi.i.noneTt: i.GetDftHead(isBoy);
	}


	/**
	 * 加载触发之前
	 */
	public void Awake() {
		transform.parent = Global.i.transform;
		
		i = this;
		
		Native.i.LoadLv("Ui");
	}

	

	public void Start() {
		Checker.i.RefOk();
	} 

	//===================================
	//接口
	//=================================== 

	private Texture2D GetDftHead(bool isBoy) {
		return isBoy ? boyIcon: girlIcon;
	}
}

/*
 * Static helpers shared across the game. They cover NGUI activation and label setup, animation
 * playback that messages the animated object at the start and near the end, and JSON requests sent
 * through HTTPClientManager. They also map item ids to ItemRes paths by bit masks, and handle
 * bag-item use, where most item kinds show a confirmation whose OK callback unpacks an object
 * array and sends a "b"/"1" request. Images and assets come through GetWWW, which loads an
 * existing local file at once or queues a download in downList keyed by ImgData.HeadUrl. Queued
 * work advances only when Update is called: each 0.2-second pass may start one download through
 * ThreadDown, whose completion DownCall requeues a failure while LoadCnt stays above zero or hands
 * the result on, and LoadedImgFromNet loads one finished file per pass.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System;
using ICSharpCode.SharpZipLib.GZip;
using UnityEngine;
using System.Text;

public class GameUtils {
	public static float animSpeed;
	
	private static BagItem useItem;
	private static string targetUserId;
	/// <summary>
	/// Pending downloads keyed by ImgData.HeadUrl. Because it is a SortedList, ThreadDown's
	/// Values[0] takes the entry whose key sorts first, not the one added first. AddDownLoadData
	/// caps it at 5000 entries and keeps the first entry for a repeated key.
	/// </summary>
	private static SortedList<string, DownLoadData> downList = new SortedList<string,DownLoadData>();
	/// <summary>
	/// Finished downloads that have no downCallback; LoadedImgFromNet removes and loads one of them
	/// per Update pass.
	/// </summary>
	private static Queue<DownLoadData> loadedList = new Queue<DownLoadData>();
	/// <summary>
	/// False while a download started by ThreadDown has not reported back; DownCall sets it true
	/// again, as do ThreadDown's own failure exits.
	/// </summary>
	private static bool downEnd = true;
	/// <summary>
	/// Extra start allowance that lets DownLoadImg begin another download while one is still
	/// running. Starting from 3 with downEnd true, four ticks in a row can each start one before
	/// any completes (syncCnt 3→2→1→0). DownCall adds one back per completion only while
	/// Global.i.isEnterGame is false.
	/// </summary>
	private static int syncCnt = 3;
	/// <summary>
	/// Time.time of the last Update pass that did work, used to throttle the queue to one pass per
	/// 0.2 seconds.
	/// </summary>
	private static float preCheck;
	/// <summary>
	/// Last level name handed to LoadLevel, compared against while Application.isLoadingLevel is
	/// true.
	/// </summary>
	private static string loadingLvlName;
	
	/// <summary>
	/// Filled once by IsEnoughProp with three LocalLang labels whose order matches
	/// Constants.INTER_NEED_PROP_VAL.
	/// </summary>
	public static string[] INTER_NEED_PROP = null;
	
	/// <summary>
	/// A null array is ignored; each element goes to NGUITools.SetActive, while SetActiveSelf below
	/// and the Transform overload use NGUITools.SetActiveSelf.
	/// </summary>
	public static void SetActive(bool show, params GameObject[] objs){
		if(objs == null) return;
		foreach(GameObject obj in objs){
			NGUITools.SetActive(obj,show);}
	}
	
	public static void SetActiveSelf(bool show, params GameObject[] objs){
		if(objs == null) return;
		foreach(GameObject obj in objs){
			NGUITools.SetActiveSelf(obj,show);}
	}
	
	/// <summary>
	/// 只是简单的播放动作
	/// </summary>
	public static void PlayAnim(Animation anim, string animName, float speed, WrapMode wrapMode, int layer, PlayMode playMode){
		// The 0.5 fade passed here is replaced inside the private overload by a value derived from
		// the clip length.
		PlayAnim(anim,animName,speed,0.5f,wrapMode,layer,playMode);
	}
		
	
	/// <summary>
	/// Applies layer, wrap mode and speed to the named state and crossfades to it. A null Animation
	/// or a missing state returns without playing anything.
	/// </summary>
	private static void PlayAnim(Animation anim, string animName, float speed, float fadeLength, 
		WrapMode wrapMode, int layer, PlayMode playMode){
		// 家园中如果狗处跑步状态， 则需要做特殊处理
		if(anim == null) return;
		// In the player's own room with the Room locale a "run" request plays "runwalk" instead,
		// so that state must exist on the object or nothing plays.
		if(Global.i.IsMyRoom && Global.i.loc == Locale.Room && animName == "run"){
			animName = "runwalk";
		}
		
		AnimationState aniState = anim[animName];
		if(aniState == null) return;
		aniState.layer = layer;
		aniState.wrapMode = wrapMode;
		aniState.speed = speed;
		float time = aniState.length;
		// The fade is 30% of the clip length, clamped to 0.1–0.5 seconds: a 1 s clip fades in 0.3
		// s, a 3 s clip gives 0.9 clamped to 0.5, a 0.2 s clip gives 0.06 raised to 0.1. The
		// length does not include the speed set above.
		fadeLength = time * 0.3f; 
		
		fadeLength = Mathf.Clamp(fadeLength,0.1f,0.5f);
		anim.CrossFade(animName,fadeLength,playMode);
		// Keeps the component's default clip in step with the last state played.
		anim.clip = aniState.clip;
	}
	
	public static IEnumerator PlayAnimNotice(Animation anim, string animName, float speed, 
		WrapMode wrapMode, int layer, PlayMode playMode, AnimState state){
		// Same as the overload below with reset false, so a state already running is not rewound.
		return PlayAnimNotice(anim,animName,speed,wrapMode,layer,playMode,state,false);
	}
	
	/// <summary>
	/// 播放指定动作，并在播放结尾处给 anim.gameObject 发一个消息 
	/// </summary>
	/// <returns>
	///  发送的消息内容为state常量
	/// </returns>
	/// <param name='anim'>
	/// 动作组件
	/// </param>
	public static IEnumerator PlayAnimNotice(Animation anim, string animName, float speed, 
		WrapMode wrapMode, int layer, PlayMode playMode, AnimState state, bool reset){
		// Rewinding before PlayAnim makes the crossfade restart the clip from its beginning
		// instead of continuing from its current time.
		if(reset) anim[animName].time = 0;
		PlayAnim(anim,animName,speed,wrapMode,layer,playMode);
		
		// The start notice goes out right away with the AnimState value; objects without a
		// PlayAnimNoticeStart handler are not an error.
		anim.gameObject.SendMessage("PlayAnimNoticeStart", state, SendMessageOptions.DontRequireReceiver);
		
		// The end notice is timed as clip length / speed × 0.95, so it arrives slightly before the
		// clip ends. For example, a 2 s clip at speed 2 waits 0.95 s. A speed of 0 makes the float
		// division infinite, so the wait never finishes.
		if(anim[animName] != null){ // 有时候会因为动作太快， 导致检查时动作已经播放完新的动作
			float time = anim[animName].length;
			time /= speed;
			time *= 0.95f;
			yield return new WaitForSeconds(time); // 略小， 增加变化效果套
			// Only WrapMode.Once clips get an end notice; looping clips receive the start notice
			// alone.
			if(wrapMode == WrapMode.Once){
				// The coroutine resumes after a delay, by which time the object may have been
				// destroyed. Unity's overloaded == reports destroyed objects as null, so this
				// guards the SendMessage.
				if(anim != null && anim.gameObject != null)	// 会导出对象已经不存在的系统错误！！！
					anim.gameObject.SendMessage("PlayAnimNoticeEnd", state, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// 找某节点或其上层的动画组件
	/// </summary>
	public static Animation FindAnim(Transform trans) {
		// Walks from the given transform up through its parents and returns the first Animation
		// found, or null after passing the root.
		if(trans == null) return null;
		while(true){
			if(trans.GetComponent<Animation>() == null) {
				trans = trans.parent;
				if(trans == null) return null;
			} else return trans.GetComponent<Animation>();
		}
	}

	public static JSONObject GetJSONObject(string msg, string cmd, params object[] paramVals) {
		// Builds {"m": msg, "cmd": cmd, ...} and then adds paramVals as alternating string key and
		// value pairs. For example ("b","1","ut",uid,"i",id) yields keys m, cmd, ut, i. The keys
		// must be strings or the cast fails, and an odd count makes the i+1 read run past the
		// array.
		JSONObject obj = new JSONObject();
		obj.Add("m", msg);
		obj.Add("cmd", cmd);
		if(paramVals != null) {
			for(int i=0, j=paramVals.Length; i<j; i+=2) {
				obj.Add((string)paramVals[i], paramVals[i+1]);
			}
		}
		return obj;
	}
	
	public static void SendMsg(string msg, string cmd, params object[] paramVals) {
		// Convenience form of GetJSONObject followed by the JSONObject overload, which passes the
		// object to HTTPClientManager.i.
		JSONObject obj = GetJSONObject (msg, cmd, paramVals);
		SendMsg(obj);
	}
	
	public static void SendMsg(JSONObject obj) {
		HTTPClientManager.i.SendMsg(obj);
	}
	
	/// <summary>
	/// 在一个transform下面搜索路径为path的孩子节点
	/// </summary>
	public static Transform FindTransform(Transform tf, string path) {
		// Transform.Find accepts a slash-separated path and only searches below tf, returning null
		// if nothing matches.
		return tf.Find(path);
	}
	
	/// <summary>
	/// 在一个GameObject下面搜索路径为path的孩子节点
	/// </summary>
	public static GameObject FindGameObject(GameObject go, string path) {
		// Returns null when the path does not resolve instead of throwing.
		Transform tf = go.transform.Find(path);
		GameObject obj = null;
		if(tf != null)
			obj = tf.gameObject;
		return obj;
	}
	
	public static T AddComponent<T>(GameObject go, string path) where T:Component{
		// The path must resolve: FindGameObject returns null for a missing child, and the
		// AddComponent call would then fail.
		GameObject obj = FindGameObject(go,path);
		return obj.AddComponent<T>();
	}
	
	public static bool RemoveComponent<T>(GameObject go) where T:Component{
		T t = go.GetComponent<T>();
		if(t != null){
			// Object.Destroy takes effect at the end of the frame, so the component is still
			// reachable until then. The return value only says that one was found.
			UnityEngine.Object.Destroy(t);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 根据物品ID得到模型资源的ID(有时是相同的,这时ResId要相应的替换)
	/// </summary>
	public static string GetResModelById(string itemId){
		// For five category masks the low 16 bits are dropped, so variants share one model. For
		// example, 0x20110005 & 0x7FF00000 = 0x20100000 matches; & 0x7FFF0000 gives 0x20110000,
		// and the int GetResPathById turns that into "ItemRes/toy/20110000". Every other id goes
		// through the string overload, which keeps all bits.
		int intItemId = CommonUtils.ParseInt16(itemId);
		string resId = null;
		switch(intItemId & 0x7FF00000){
		case 0x20100000:
		case 0x20200000:
		case 0x30100000:
		case 0x30200000:
		case 0x30300000:
			resId = GetResPathById(intItemId & 0x7FFF0000);
			break;
		default:
			resId = GetResPathById(itemId);
			break;			
		}
		return resId;
	}
	/// <summary>
	/// 根据物品ID得到模型资源的realID
	/// </summary>
	public static string GetModelId(string itemId){
		// Applies the same low-bit masking as GetResModelById, plus two more groups (0x40A00000,
		// 0x40C00000), and formats the result through CommonUtils.ToString with base 16. Ids
		// outside these groups return the caller's original string unchanged.
		string realId = itemId;
		int intItemId = CommonUtils.ParseInt16(itemId);
		switch(intItemId & 0x7FF00000){
		case 0x20100000:
		case 0x20200000:
		case 0x30100000:
		case 0x30200000:
		case 0x30300000:
		case 0x40A00000:
		case 0x40C00000:	
			realId = CommonUtils.ToString(intItemId & 0x7FFF0000, 16);
			break;
		}
		return realId;		
	}
	
	/// <summary>
	/// 根据物品ID得到ItemRes路径	
	/// </summary>
	public static string GetResPathById(int intItemId){
		// Zero and negative values, which includes any id with the top bit set, return null.
		// Otherwise the prefix plus the lowercase hex from Convert.ToString gives, for example,
		// 0x10512345 → "ItemRes/clothes/shoes/10512345".
		if(intItemId <= 0)
			return null;
		string resPath = GetPrefixPathById(intItemId);
		return resPath + Convert.ToString(intItemId, 16);
	}

	/// <summary>
	/// 根据物品ID得到ItemRes路径	
	/// </summary>	
	public static string GetPrefixPathById(string itemId){
		int intItemId = CommonUtils.ParseInt16(itemId);
		return GetPrefixPathById(intItemId);
	}
	
	/// <summary>
	/// The folder is picked by bits 28–30 (mask 0x70000000), and clothes get a second folder from
	/// mask 0x7FF00000. For example, 0x10512345 → 0x10000000 adds "clothes/", and 0x10500000 adds
	/// "shoes/". An unlisted clothes kind stops at "ItemRes/clothes/", an unlisted top group at
	/// "ItemRes/", and groups 0x5 and 0x6 both use "prop/".
	/// </summary>
	public static string GetPrefixPathById(int intItemId){
		string resPath = "ItemRes/";
		switch(intItemId & 0x70000000){
		case 0x10000000:
			resPath += "clothes/";
			switch(intItemId & 0x7FF00000){
			case 0x10200000:
				resPath += "glass/";
				break;
			case 0x10300000:
				resPath += "neck/";
				break;
			case 0x10100000:
				resPath += "hat/";
				break;
			case 0x10400000:
				resPath += "shirt/";
				break;
			case 0x10500000:
				resPath += "shoes/";
				break;
			case 0x10600000:
				resPath += "face/";
				break;
			case 0x11300000:
				resPath += "skin/";
				break;
			case 0x11100000:
				resPath += "eye/";
				break;
			case 0x10800000:
				resPath += "nose/";
				break;
			case 0x10B00000:
				resPath += "top/";
				break;
			case 0x10A00000:
				resPath += "back/";
				break;
			case 0x10900000:
				resPath += "tail/";
				break;
			}
			break;
		case 0x40000000: // 画刷
			resPath += "paint/";
			break;
		case 0x20000000: // 玩具
			resPath += "toy/";
			break;
		case 0x30000000: // 药物
			resPath += "use/";
			break;
		case 0x50000000:
			resPath += "prop/";
			break;
		case 0x60000000: // 道具
			resPath += "prop/";
			break;
		}
		return resPath;
	}
	
	public static string GetResPathById(string itemId) {
		int intItemId = CommonUtils.ParseInt16(itemId);
		return GetResPathById(intItemId);
	}
	
	/// <summary>
	/// 根据物品Id从资源管理器里得到对应資源
	/// </summary>
	/// <returns>
	/// The res by identifier.
	/// </returns>
	/// <param name='itemId'>
	/// String item identifier.
	/// </param>
	public static T GetResById<T>(string itemId) where T:UnityEngine.Object { 
		int intItemId = CommonUtils.ParseInt16(itemId);
		return GetResById<T>(intItemId);
	}
	
	public static T GetResById<T>(int itemId) where T:UnityEngine.Object { 
		// The path goes straight to Store.i.GetRes, so a non-positive id hands it a null path.
		string resId = GetResPathById(itemId);
		T tt = Store.i.GetRes<T>(resId);
		return tt;
	}
	
	
	
	
	public static GameObject GetGameObjectById(string itemId) {
		int intItemId = CommonUtils.ParseInt16(itemId);
		return GetGameObjectById(intItemId);
	}
	
	/// <summary>
	/// 找当前可见的部分
	/// </summary>
	public static void GetGameObjectActiveParts(Transform root, ref List<Transform> ret){
		// Depth-first, with each parent added before its own children. A child whose
		// gameObject.active is false is skipped together with its whole subtree, and root itself
		// is never added. ret must already be a list.
		for(int i = 0; i < root.childCount; i++){
			Transform tf = root.GetChild(i);
			if(tf.gameObject.active){
				ret.Add(tf);
				GetGameObjectActiveParts(tf, ref ret);
			}
		}
	}
	
	/// <summary>
	/// 改变transform的Layer值
	/// </summary>
	public static void SetLayerRecursively(Transform tf, int layer){
		// Sets root and every descendant, including inactive ones, because the recursion ignores
		// active state.
		tf.gameObject.layer = layer;
		for(int i = 0; i < tf.childCount; i++){
			SetLayerRecursively(tf.GetChild(i), layer);
		}
	}
	
	/// <summary>
	/// 根据物品ID获取相应的ItemRes下的资源 
	/// </summary>
	public static GameObject GetGameObjectById(int itemId) {
		string resId = GetResPathById(itemId);
		GameObject resGo = Store.i.GetRes<GameObject>(resId);
		// Instantiates a fresh copy of the stored prefab and renames it to the prefab's name,
		// dropping the "(Clone)" suffix that Instantiate appends.
		GameObject instObj = GameObject.Instantiate(resGo) as GameObject;
		instObj.name = resGo.name;
		return instObj;
	}
	
	public static T GetScript<T>(Transform trans) where T : MonoBehaviour{
		return trans.GetComponent<T>();
	}
	
	public static Vector3 GetGotoBedPoint(string name){
		Vector3 ret = Vector3.zero;
		// Looks up a bed through PaintMgr for the 0x40C00000 kind and the DogMgr.bedDict map; the
		// result may be null. If the named dog is not found, Vector3.zero is returned.
		BagItem item = PaintMgr.i.GetDataBySub(0x40C00000, DogMgr.bedDict);	// 床只有狗睡的时候才会有
		Transform dogTf = DogMgr.i.GetDog(name);
		if(dogTf == null) return ret;
		BaseDogScript bds = dogTf.GetComponent<BaseDogScript>();
		GameData data = DataFactory.GetData<GameData>(name);
		// && binds tighter than ||, so the group means "own room and own dog" or "the visited
		// user's dog". That group must also hold together with the Room locale and a found bed for
		// the bed branch to run.
		if((Global.i.IsMyRoom && data.UserId == DataFactory.MyUserId ||
		data.UserId == DataFactory.VisitUserId) && Global.i.loc == Locale.Room && item != null){
			Transform tf = PaintMgr.i.GetTf(item.key);
			ret = tf.position;
			// bedTf must be assigned before GetBedPos runs, because GetBedPos reads bds.bedTf to
			// find the bed's data.
			bds.bedTf = tf;
			bds.bedPos = tf.position + GetBedPos(name);
			DogMgr.bedDict[name] = item;
		} else {	// 睡觉的时候， 狗会随意走出去， 有Bug
			// Without a bed, the point is 120 units ahead of the camera, spread by dogId: dogId 2
			// gives local x = 40. It is then pulled inside the activity area with a margin of 10.
			ret = Global.i.actCamera.TransformPoint(new Vector3((data.dogId) * 20, 0, 120));
			ret = GetValidPos(ret, 10);
			ret.y = House.i.GetDogYPos();
			bds.bedTf = null;
			bds.bedPos = ret;
		}
		// Both branches end at the house's dog height, overriding the bed's own y in the first
		// branch.
		ret.y = House.i.GetDogYPos();
		return ret;
	}
	
	/// <summary>
	/// 获得小狗在床上睡觉的位置
	/// </summary>
	public static Vector3 GetBedPos(string name){
		Vector3 ret = Vector3.zero;
		// Requires that bds.bedTf has been set. The bed's nId masked with 0x40CF0000 picks one of
		// three offsets; for example 0x40C21234 → 0x40C20000 → (-5, 7, 20). Any other bed, or no
		// data, gives zero.
		BaseDogScript bds = DogMgr.i.GetDog(name).GetComponent<BaseDogScript>();
		BagItem item = PaintMgr.i.GetData(bds.bedTf.name);
		if(item != null){
			switch(item.nId & 0x40CF0000){
			case 0x40C10000:
				ret = new Vector3(-5, 3, 20);
				break;
			case 0x40C20000:
				ret = new Vector3(-5, 7, 20);
				break;
			case 0x40C30000:
				ret = new Vector3(-5, 10, 20);
				break;
			}
		}
		return ret;
	}
	
	public static Vector3 GetGoBackPoint(){
		// Point 120 units ahead of the camera at ground level, clamped to the activity area with
		// no margin.
		Vector3 ret = Global.i.actCamera.TransformPoint(new Vector3(0, 0, 120));
		ret.y = 0;
		return GetValidPos(ret);
	}
	
	/// <summary>
	/// 在活动范围内
	/// </summary>
	public static Vector3 GetValidPos(Vector3 param, float addVal){
		Vector3 val = param;
		// scope is read as [minX, maxX, minZ, maxZ], and a null scope returns the point untouched.
		// Because of the else-if chain only the first bound found out of range is corrected. With
		// scope {0,100,0,50} and addVal 10, (-5,0,80) becomes (10,0,80), and z stays 80.
		int[] scope = House.i.actScope;
		if(scope == null) return val;
		if(val.x < scope[0]){
			val.x = scope[0] + addVal;
		} else if (val.x > scope[1]){
			val.x = scope[1] - addVal;
		} else if (val.z < scope[2]){
			val.z = scope[2] + addVal;
		} else if (val.z > scope[3]){
			val.z = scope[3] - addVal;
		}
		return val;
	}
	
	public static Vector3 GetValidPos(Vector3 param){
		// Same clamp with no margin, so an out-of-range coordinate lands exactly on the bound.
		return GetValidPos(param, 0);
	}
	
	/// <summary>
	/// 角色合并function
	/// </summary>
	public static GameObject CombineMeshes(GameObject root, List<Transform> activeTrans){
		float time = Time.realtimeSinceStartup;
		// Each child with a MeshRenderer adds all its materials and one CombineInstance per
		// submesh, in the same order, so material i lines up with submesh i when counts match.
		// Children without a MeshRenderer are skipped.
		List<CombineInstance> combineListFloor = new List<CombineInstance>();
		List<Material> materialsListFloor = new List<Material>();
		foreach(Transform tf in activeTrans){
			MeshRenderer go = tf.GetComponent<MeshRenderer>();
			if(go == null) continue;
			materialsListFloor.AddRange(go.materials);
			MeshFilter filter = tf.GetComponent<MeshFilter>();
			for (int i=0;  i<filter.sharedMesh.subMeshCount;  i++) {
				CombineInstance combine = new CombineInstance();
				combine.mesh = filter.sharedMesh;
				combine.subMeshIndex = i;
				combineListFloor.Add(combine);
			}
			// Source parts are hidden so that only the combined mesh on root is drawn.
			go.gameObject.active = false;
		}
		MeshFilter mFilter = root.GetComponent<MeshFilter>();
		if(mFilter == null){
			mFilter = root.AddComponent<MeshFilter>();
		}
		// The previous combined mesh is destroyed before replacement so that repeated calls do not
		// leak meshes.
		if(mFilter.sharedMesh != null) GameObject.Destroy(mFilter.sharedMesh);
		mFilter.sharedMesh = new Mesh();
		// mergeSubMeshes false keeps one submesh per source submesh, matching the material list.
		// useMatrices false ignores the parts' transforms, so vertices keep their source-mesh
		// local positions.
		mFilter.sharedMesh.CombineMeshes(combineListFloor.ToArray() ,false ,false);
				
		MeshRenderer mRenderer = root.GetComponent<MeshRenderer>();
		if(mRenderer == null){
			mRenderer = root.AddComponent<MeshRenderer>();
		}
		mRenderer.materials = materialsListFloor.ToArray();
	
		Debug.Log("Generating character took: " + (Time.realtimeSinceStartup - time) * 1000.0F + " ms");
		return root;
	}
	
	public static void SimpleMove(GameObject target, Vector3 targetPos, float t, bool sphere = false){
		// Moves only the fraction t from the current position. Calling this every frame with a
		// fixed t eases toward the target, and t = 1 jumps there.
		if(sphere){
			target.transform.position = Vector3.Slerp(target.transform.position, targetPos, t);  
		} else {
			target.transform.position = Vector3.Lerp(target.transform.position, targetPos, t);
		}
	}
	
	public static Ray GetRay(Vector3 position){
		// Uses the Camera on Global.i.actCamera; ScreenPointToRay expects pixel coordinates.
		return Global.i.actCamera.GetComponent<Camera>().ScreenPointToRay(position);
	}
	
	/// <summary>
	/// 得到指定位置的格子的世界坐标
	/// </summary>
	public static Vector3 GetRayPos(Vector3 position){
		// Returns the hit collider's transform position, a cell origin, not the exact hit point. A
		// miss returns Vector3.zero, which cannot be told apart from a hit on a collider at the
		// origin.
		Ray nowRay = GetRay(position);
		RaycastHit hit;
		if(!Physics.Raycast(nowRay , out hit))
			return Vector3.zero;
		return hit.collider.transform.position;
	}
	
	/// <summary>
	/// 设置目标朝向并转为水平方向
	/// </summary>
	public static void Rotate(Transform transform, Vector3 targetPos){
		// LookRotation reads targetPos as a direction, not a world point. The slerp turns 5 ×
		// deltaTime of the way per call, and the next line zeroes pitch and roll so the object
		// stays upright.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetPos), 5 * Time.deltaTime);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}
	
	public static Vector3 GetWorldPosNearCamera(Vector3 pos){
		// The incoming z is a distance past the near clip plane, so z = 0 lands exactly on that
		// plane.
		pos.z = Global.i.actCamera.GetComponent<Camera>().nearClipPlane + pos.z;
		return Global.i.actCamera.GetComponent<Camera>().ScreenToWorldPoint(pos);
	}
	/// <summary>
	/// world to screen point.
	/// </summary>
	public static Vector3 WorldToScreenPoint(Vector3 pos){
		return Global.i.actCamera.GetComponent<Camera>().WorldToScreenPoint(pos);
	}
	
	public static Vector3 GetWorldPosition(Vector3 pos){
		return Global.i.actCamera.GetComponent<Camera>().ScreenToWorldPoint(pos);
	}
	
	/// <summary>
	/// 使用背包物品
	/// </summary>
	/// <param name='item'>
	/// 背包物品
	/// </param>
	public static void UseBagItem(BagItem item, Vector3 posi){
		// Dispatch by item.sub. Most kinds show a confirmation whose OK callback leads to the
		// request-sending UseBagItem overload, and unlisted kinds are placed in the scene.
		// Branches that return early skip the HasItem reset at the end.
		switch(item.sub){
		case 0x30400000: //保健
			{
				GameData dogData = DataFactory.GetData<GameData>(DogMgr.nowSltName);
				// Health items only work on a sick selected dog. The player's own dog is treated
				// at once without confirmation, while another user's dog needs a confirmation
				// naming its owner.
				if (!dogData.IsSick)
				{
					MsgConfirmUI.i.Alert("10026");
					return;
				}
				else if (dogData.UserId == DataFactory.MyUserId)
				{
					UseBagItem(item, DataFactory.MyUserId, dogData.dogId);
				}
				else
				{
					MsgConfirmUI.i.Alert(true, new OkFunction(UsePowerOrDrug), new object[] { item, DataFactory.VisitUserId, dogData.dogId }, null, null, "10035", new string[] { DataFactory.OUserData.NickName });
				}
							
			}
			break;
		case 0x30500000:   //体力
			{//体力
				// A full power bar refuses the item. A power value between 1 and the maximum shows
				// one confirmation and any other value another; both send dog id 0.
				if (DataFactory.MyUserData.power >= DataFactory.MyUserData.maxPower)
				{
					MsgConfirmUI.i.Alert("10031", item.std.name);
					return;
				}
				if (DataFactory.MyUserData.power > 0 && DataFactory.MyUserData.power <= DataFactory.MyUserData.maxPower)
				{
					MsgConfirmUI.i.Alert(true, new OkFunction(UsePowerOrDrug), new object[] { item, DataFactory.MyUserId, 0 }, null, null, "10030", new string[0]);
				}
				else
				{
					MsgConfirmUI.i.Alert(true, new OkFunction(UsePowerOrDrug), new object[] { item, DataFactory.MyUserId, 0 }, null, null, "10283", new string[0]);
				}
				break;
			}
		
		case 0x30100000:
			{
				//药物
				int apendType = item.nId & 0x301F0000;
				
				// Only the 0x30130000 variant (nId & 0x301F0000) is used on the selected dog;
				// every other medicine variant is placed in the scene.
				switch (apendType){
				case 0x30130000:
					GameData dogData = DataFactory.GetData<GameData>(DogMgr.nowSltName);
					MsgConfirmUI.i.Alert(true, new OkFunction(UsePowerOrDrug), new object[] { item, dogData.UserId, dogData.dogId }, null, null, "10117", new string[] { dogData.Name, item.std.name });
					break;
				default:
					AddItemToScene(item,posi);	//多余的默认都丢到桌子上
					break;
				}
			}
			break;
		case 0x20500000:
			// This kind can only be placed in the yard, and nId 0x20510001 is refused even there.
			if(Global.i.loc == Locale.Yard){
				if(item.nId == 0x20510001){
					MsgConfirmUI.i.Alert("10348", null);
					return;
				}else{
					AddItemToScene(item,posi);
				}
			}else{
				MsgConfirmUI.i.Alert("10333", null);
				return;
			}
			break;
		case 0x30800000: 
		{//特效药品
			GameData dogData = DataFactory.GetData<GameData>(DogMgr.nowSltName);
			// Works only on the player's own dog. If the dog already has a particle, the
			// confirmation goes through TipDlg; otherwise a MsgConfirmUI confirmation adds the
			// item description.
			if (dogData.UserId != DataFactory.MyUserId)
			{
				TipDlg.i.AlertMsg(LocalLang.ONLY_USED_MY_PETS);
				return;
			}
			else if (!CommonUtils.IsEmpty(dogData.particle))
			{
				string tip = string.Format(LocalLang.USE_PARTICLE_TIP, dogData.Name, item.std.name);
				TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, tip,
						LocalLang.UITxtConst.BTNOK, LocalLang.UITxtConst.BTNCANCEL, new BtnClickCall(UsePowerOrDrug), new object[] { item, dogData.UserId, dogData.dogId });
			}
			else
			{
				MsgConfirmUI.i.Alert(true, new OkFunction(UsePowerOrDrug), new object[] { item, dogData.UserId, dogData.dogId }, null, null, "10117", new string[] { dogData.Name, item.std.name + "(" + item.std.des + ")" });
			}
		}
			break;
		case 0x20600000:
			// The BagItem itself, not an array, is the callback parameter, which matches the cast
			// in UseRedBonus.
			MsgConfirmUI.i.Alert(true, new OkFunction(UseRedBonus), item, null, null, "10330", new string[] { item.std.name });
			break;
		case 0x20800000:
			MsgConfirmUI.i.Alert("10331", null);
			break;
		case 0x30600000:
			CheckUseCondition(item);
			break;
		case 0x20A00000: //礼包
		case 0x20E00000:
			UseLiBao(item);
			break;
		case 0x20D00000:      //蛋
			UseEgg(item);
			break;
		case 0x30700000:     //魔法药丸
			UseSpecialPill(item);
			break;		
		case 0x20B00000: //魔法符文
			UseMagicalRune(item);
			break;
		default:
			AddItemToScene(item,posi);	//多余的默认都丢到桌子上
			break;
		}
		// Reached only by the branches that do not return.
		ItemManager.HasItem = false;
	}
	
	/// <summary>
	/// 详情内的物品使用
	/// 创建一个物品在场景内
	/// </summary>
	/// <param name='item'>
	/// Item.
	/// </param>
	/// <param name='tfParent'>
	/// Parent.
	/// </param>
	public static Transform AddDetailItemToScene(BagItem item, Transform tfParent ,LayerMask layer)
	{
		// Runs only when the item is not already managed and num > 0, and places it at
		// (Cons.hScrnH, Cons.hScrnV). itemKey is cleared when it names this item. The scene is
		// entered through the ItemBase overload that takes a parent and layer.
		if (!ItemManager.ContainsItem(item.key))
		{
			Vector3 iPosi = new Vector3(Cons.hScrnH, Cons.hScrnV, 0);
			ItemBase iBase = null;
			if (item.num > 0)
			{
				if (!ItemManager.ContainsItem(item.key))
					iBase = ItemManager.BuildItem(item, iPosi);
				else
					iBase = ItemManager.GetItem<ItemBase>(item.sId, item.key);
				if (item.key == ItemManager.itemKey)
					ItemManager.itemKey = null;
				if (iBase == null) return null;
				return iBase.AddItemToScene(item, iPosi, tfParent ,layer);
			}
		}
		return null;
	}
	public static ItemBase AddItemToScene(BagItem item)
	{
		// The random house position serves both as the screen-position argument (a copy, wpos) and
		// as the world position (wVpos). The world position is non-zero in normal use, so it
		// overrides where ItemBase placed the item.
		Vector3 wVpos = House.i.RdmPosiNoScope();
		Vector3 wpos = new Vector3(wVpos.x, wVpos.y, wVpos.z);
		switch (item.sub)
		{
			case 0x20400000:
				// Kind 0x20400000 is lifted to Balloon.TOP_Y in world space; kind 0x50400000 gets
				// an x within ±100 of the camera.
				wpos.y = CommonUtils.GetRandom(Cons.hGameV, Cons.hGameV);
				wVpos.y = Balloon.TOP_Y;
				break;
			case 0x50400000:    //滑滑车
				wVpos.x = Global.i.actCamera.position.x + CommonUtils.GetRandomInt(-100, 100);
				break;
		}
		return AddItemToScene(item, wpos, wVpos);
	}
	/// <summary>
	/// 取得只有世界坐标点，0，0，0屏幕坐标的值
	/// </summary>
	/// <returns></returns>
	public static Vector3 GetRmdWorldPos(BagItem item)
	{
		// Same random placement as the one-argument AddItemToScene, but only the world position is
		// returned and nothing is created.
		Vector3 wVpos = House.i.RdmPosiNoScope();
		switch (item.sub)
		{
			case 0x20400000:
				wVpos.y = Balloon.TOP_Y;
				break;
		}
		return wVpos;
	}
	/// <summary>
	/// 创建物品在场景内
	/// </summary>
	/// <returns>
	/// The item to scene.
	/// </returns>
	/// <param name='item'>
	/// Item.
	/// </param>
	/// <param name='screenPos'>
	/// Screen position.
	/// </param>
	public static ItemBase AddItemToScene(BagItem item, Vector3 screenPos, Vector3 worldPos)
	{
		ItemBase itembase = null;
		// Kind 0x20500000 always shows the firework notice, even when num is 0 and nothing is
		// created.
		if (item.sub == 0x20500000)
		{
			NoticeUi.iNote(LocalLang.FIREWORKTIP);
		}
		if (item.num > 0)
		{
			// Reuses an existing ItemBase for this key or builds a new one. itemKey is cleared
			// when it names this item, and null is returned if nothing could be obtained.
			if (!ItemManager.ContainsItem(item.key))
				itembase = ItemManager.BuildItem(item, screenPos);
			else
				itembase = ItemManager.GetItem<ItemBase>(item.sId, item.key);
			if (item.key == ItemManager.itemKey)
				ItemManager.itemKey = null;
			if (itembase == null)
				return itembase;
			itembase.AddItemToScene(item, screenPos);

			// Vector3.zero means "keep the position derived from screenPos"; Unity's Vector3 ==
			// compares approximately, so near-zero values also count.
			if (worldPos != Vector3.zero)
			{
				itembase.transform.position = worldPos;
			}
		}
		return itembase;
	}
	public static ItemBase AddItemToScene(BagItem item, Vector3 pos)
	{
		// No world override: placement comes only from the screen position.
		return AddItemToScene(item, pos, Vector3.zero);
	}
	private static void UsePowerOrDrug(object param){
		// Confirmation callbacks receive object[] {BagItem, userId string, dogId int}. The casts
		// fail if a caller packs a different layout.
		object[] paramArr = (object[])param;
		UseBagItem((BagItem)paramArr[0], (string)paramArr[1], (int)paramArr[2]);
	}
	
	private static void UseCards(object param){
		Debug.Log("向服务器发送使用物品请求");
		object[] paramArr = (object[])param;
		UseBagItem((BagItem)paramArr[0], (string)paramArr[1], (int)paramArr[2]);
	}
	
	/// <summary>
	/// Uses the bag item
	/// </summary>
	/// <param name='param'>
	/// 参数数组， 分别是要使用的物品、用户ID和狗ID
	/// </param>
	private static void DoUseLiBao(object param){
		object[] paramArr = (object[])param;
		UseBagItem((BagItem)paramArr[0], (string)paramArr[1], (int)paramArr[2]);
	}
	
	private static void DoSpecialPill(object param){
		object[] paramArr = (object[])param;
		BagItem item = (BagItem)paramArr[0];
		UseBagItem(item, (string)paramArr[1], (int)paramArr[2]);
	}
	
	private static void DoUseMagicalRune(object param){
		object[] paramArr = (object[])param;
		BagItem item = (BagItem)paramArr[0];
		// Only the item is read from the array, and the request always targets the player with dog
		// id 0.
		UseBagItem(item, DataFactory.MyUserId, 0);
	}
	
	private static void UseRedBonus(object param){
		Debug.Log("向服务器发送使用红包请求");
		// Here param is the BagItem itself, as passed by the 0x20600000 branch of UseBagItem.
		UseBagItem((BagItem)param, DataFactory.MyUserId, 0);
	}
	
	public static void BuyXiang(object param){
		// Ignores its argument and opens the shop with fixed arguments (0, 2, 0).
		CatShopUI.OpenUI(0, 2, 0);
	}
	
	public static void UseFirwork(BagItem item, string itemId, string itemIdx, string userId , int dogId)
	{
		Debug.LogError("向服务器发送使用物品请求： " + itemId + "," + itemIdx);
		// Sends the same "b"/"1" request shape as UseBagItem, but with caller-supplied id and
		// index strings and without any local bag removal.
		JSONObject obj = GetJSONObject("b", "1", "ut", userId , "i", itemId, "idx", itemIdx, "di", dogId);
		obj.JustAdd("BagItem", item);
		SendMsg(obj);
	}
	public static void UseBagItem(BagItem item ,string userId , int dogId){
		
		// For kind 0x30800000 the item leaves the local bag before the request is sent, so the
		// removal does not wait for the server.
		if(item.sub == 0x30800000){//如果使用的是特效药丸,先删除相应的item,然后执行使用所用的逻辑
			 BagMgr.i.DelItem(item);
		}
		// Request fields: ut = target user, i = item sId, idx = bag index, di = dog id (0 when no
		// dog is involved). The BagItem is attached through JustAdd.
		JSONObject obj = GetJSONObject("b", "1", "ut", userId , "i", item.sId, "idx", item.idx,"di", dogId);
		obj.JustAdd("BagItem", item);
		SendMsg(obj);
	}
	/// <summary>
	/// 创建一个新的数字对象
	/// </summary>
	/// <returns>
	/// The number.
	/// </returns>
	public static NumberGO NewNumber(int align){
		// Takes a GameObject from Store at "other/NumberGO" and initialises its NumberGO with the
		// alignment.
		NumberGO ret = Store.i.GetGo("other/NumberGO").GetComponent<NumberGO>();
		ret.Init(align);
		return ret;
	}
	
	public static void UploadImg(string srcPath, JSONObject jo) {
		// Without a caller object the request defaults to m "u", cmd "6". The player id is always
		// added as "i", and the file is sent as field "img" to UrlMgr.downServer.
		if(jo == null) {
			jo = new JSONObject();
			jo.Add("m", "u");
			jo.Add("cmd", "6");
		}
		jo.Add("i", DataFactory.MyUserId);
		Debug.Log("[GameUtils.UploadImg] " + srcPath);
		HTTPBase.UploadFileThread(UrlMgr.downServer, "img", srcPath, "application/octet-stream", jo);
	}
	
	public static void GetImg(string key, ImgCall Callback, object param) {
		// An empty key returns without ever calling Callback.
		if(CommonUtils.IsEmpty(key)) return;
		ImgData imgData = HeadImgManager.GetImgData(key);
		GetImg(imgData, Callback, param);
	}
	
	public static void GetImg(ImgData imgData, ImgCall Callback, object param) {
		// A cached texture calls Callback at once, synchronously. With no texture and no URL
		// nothing is called. Otherwise the arguments are packed in the order that GetImgBack
		// unpacks them.
		if(imgData.HeadTt == null) {
			if(CommonUtils.IsEmpty(imgData.HeadUrl)) return;
			object[] a = { imgData, Callback, param };
			GetWWW(imgData, GetImgBack, a);
		} else {
			Callback(imgData.key, imgData.HeadTt, param);
		}
	}
	
	private static void GetImgBack(WWW res, object param) {
		
		object[] tmp = param as object[];
		ImgData imgData = tmp[0] as ImgData;
		ImgCall Callback = tmp[1] as ImgCall;
		object imgParam = tmp[2];
		Texture2D texture = GetImgToData(imgData, res);
		Callback(imgData.key, texture, imgParam);
	}
	
	public static Texture2D GetImgToData(ImgData imgData, WWW res) {
		// On failure a placeholder is returned (DarkUi.i.noneTt, or Tool.Bld1PxTt(0,0,0,0) when
		// DarkUi.i is absent) and imgData keeps its old texture.
		Texture2D texture = Tool.WWWTexture(res);
		
		if(texture == null) {
			if(DarkUi.i == null) {
				return Tool.Bld1PxTt(0, 0, 0, 0);
			} else return DarkUi.i.noneTt;
		}
		
		// The previous texture is destroyed before being replaced, so textures handed out by
		// earlier callbacks become invalid.
		if(imgData.HeadTt != null) {
			Tool.Destroy(imgData.HeadTt);
		}
		
		imgData.HeadTt = texture;
		return texture;
	}
	
	public static void GetItemModel(string itemId, NativeCallback nativCall, LoadCallback call, object param) {
		// Three sources are tried in order. A Store hit passes that object itself, and a cached
		// imgData.go passes a copy made by Tool.Inst. Both call nativCall with {itemId,
		// GameObject, param}.
		GameObject obj = Store.i.GetItemGoRes(itemId);
		if(obj != null) {
			nativCall(new object[]{ itemId, obj, param});
			return;
		}
		string strImgItemId = GetResModelById(itemId);	// ItemRes/path/itemId
		ImgData imgData = HeadImgManager.GetImgData("item_" + strImgItemId);
		if(imgData.go != null){
			nativCall(new object[]{itemId, Tool.Inst(imgData.go), param});
			return;
		}
		// A HeadUrl already set means this model was requested before, so the call returns without
		// notifying the caller.
		if(!CommonUtils.IsEmpty(imgData.HeadUrl)) return;
		// The resource path becomes the download key and source. asset = true makes
		// IsDownLoadFileOK treat the result as an asset, and ImgVer 1 becomes the "?v=1" suffix.
		imgData.HeadUrl = strImgItemId;
		imgData.ImgVer = 1;
		imgData.asset = true;
		GetWWW(imgData, call, param);
	}

	public static void StartGetLocalWWW(string url, LoadCallback Callback, object param) {
		url = "file:///" + url;
		Debug.Log("[GameUtils.StartGetWWW] Load file from localhost: " + url);
		Global.i.StartCoroutine(_StartGetWWW(url, Callback, param));
	}
	private static void StartGetLocalWWW(DownLoadData data){
		// data.url is overwritten with the local file URL, and the result goes to
		// data.imgData.callback, not data.callback.
		data.url = "file:///" + data.savePath;
		Debug.Log("[GameUtils.StartGetWWW] Load file from localhost: " + data.url);
		Global.i.StartCoroutine(_StartGetWWW(data));
	}
	
	private static IEnumerator _StartGetWWW(DownLoadData data){
		WWW res = new WWW(data.url);
		yield return res;
		// Results are stored on data before the callback so the handler can read www and error
		// from it.
		data.www = res;
		data.error = res.error;
		data.imgData.callback(data);
	}
	
	private static IEnumerator _StartGetWWW(string url, LoadCallback Callback, object param) {
		WWW res = new WWW(url);
		yield return res;
		// A null Callback still loads the file but discards the result.
		if(Callback != null) {
			Callback(res, param);
		}
	}
	
	/// <summary>
	/// 本地有文件则直接加载
	/// 否则删除旧版本文件并下载
	/// </summary>
	public static void GetWWW(ImgData imgData, LoadCallback callback, object param = null) {
		// LoadCnt ≤ 0 means retries are used up or loading already finished, since DownCall sets
		// it to 0; an empty native path also stops here. The GPRS case and the default case run
		// identical steps.
		if(imgData.LoadCnt <= 0) return;
		string filePath = imgData.GetImgNativePath();
		if(CommonUtils.IsEmpty(filePath)) return;
		switch(Native.i.NetSetting) {
		case NetSettings.GPRS:
			if(File.Exists(filePath)) {
				StartGetLocalWWWDown(new DownLoadData() { url = filePath, 
								    savePath = filePath, 
								    callback = callback, 
								    param = param, 
								    imgData = imgData,
								    isNative = true });
			} else {
				// Before a fresh download, the file saved for the previous image version is
				// deleted so old versions do not pile up.
				string prefixFilePath = imgData.GetPreVerImgNativePath();
				if(!CommonUtils.IsEmpty(prefixFilePath) && File.Exists(prefixFilePath)) {
					File.Delete(prefixFilePath);
				}
				
				string url = imgData.GetNetPath();
				DownloadFile(imgData, url, filePath, callback, param);
			}
			break;
		default:
			if(File.Exists(filePath)) {
				StartGetLocalWWWDown(new DownLoadData() { url = filePath, 
								    savePath = filePath, 
								    callback = callback, 
								    param = param, 
								    imgData = imgData,
								    isNative = true });
			}else{
				string prefixFilePath = imgData.GetPreVerImgNativePath();
				if(!CommonUtils.IsEmpty(prefixFilePath) && File.Exists(prefixFilePath)) {
					File.Delete(prefixFilePath);
				}
				
				string url = imgData.GetNetPath();
				DownloadFile(imgData, url, filePath, callback, param);
			}
			break;
		}
	}
	
	public static void DownloadFile(ImgData imgData, string url, string savePath, LoadCallback callback, object param) {
		DownloadFile(imgData, url, savePath, callback, param, null);
	}
	
	public static void DownloadFile(ImgData imgData, string url, string savePath, LoadCallback callback, object param, DownCallBack downCallback) {
		// Same LoadCnt gate as GetWWW. downCallback, when given, receives the result directly
		// instead of it going through loadedList.
		if(imgData.LoadCnt <= 0) return;
		AddDownLoadData(new DownLoadData() { url = url, 
							 savePath = savePath, 
							 callback = callback, 
							 param = param, 
							 imgData = imgData,
							 downCallback = downCallback});
	}
	
	private static void AddDownLoadData(DownLoadData data) {
		// Entries without a HeadUrl, repeats of a queued HeadUrl and anything beyond 5000 pending
		// are dropped without notice.
		if(downList.Count < 5000 && !CommonUtils.IsEmpty(data.imgData.HeadUrl) &&
			!downList.ContainsKey(data.imgData.HeadUrl)) {
			downList[data.imgData.HeadUrl] = data;
		}
	}
	
	public static void CancelDown(string userId) {
		// Removes only a pending entry; a download ThreadDown has already started still completes.
		ImgData imgData = HeadImgManager.GetImgData(userId);
		if(CommonUtils.IsEmpty(imgData.HeadUrl)) return;
		bool rmSucc = downList.Remove(imgData.HeadUrl);
		if(rmSucc) {
			Debug.Log("[GameUtil.CancelDown] " + imgData.HeadUrl);
		}
	}
	
	public static void Update() {
		// Throttled to one pass per 0.2 s of game time; each pass starts at most one download and
		// loads at most one finished file.
		if(Time.time - preCheck < 0.2f) return;
		preCheck = Time.time;
		DownLoadImg();
		LoadedImgFromNet();
	}
	
	public static bool IsDownLoadFileOK(DownLoadData data){
		// Local files always pass. Checks run in order: a stored error, a WWW error (copied into
		// data.error), empty text for plain data, an unfinished WWW for assets, a missing clip for
		// audio, and finally a JSON body whose "rm" is "404".
		if(data.isNative) return true;
		if(!CommonUtils.IsEmpty(data.error)){
			return false;
		}else if(data.www != null && !CommonUtils.IsEmpty(data.www.error)) {
			data.error = data.wwwError;
			return false;
		}else if(!data.imgData.asset && !data.imgData.audio && CommonUtils.IsEmpty(data.wwwText)) {
			data.error = "text is empty";
			return false;
		} else if(data.imgData.asset) {	// 资源文件
			if(data.www != null && !data.www.isDone) {	// 下载图片的情况下
				data.error = "asset is empty";
				return false;
			} else return true;
		} else if(data.imgData.audio) {	// 音频
			if(data.www.audioClip == null) {
				data.error = "audio is empty";
				return false;
			}
			return true;
		} else {
			JSONObject jo = JSONObject.Parse(data.wwwText);
			if(jo != null) {
				if(jo.GetRecd<string>("rm") == "404") {	// not found
					return false;
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// 使用本地文件
	/// </summary>
	public static void StartGetLocalWWWDown(DownLoadData data) {
		// Items with an ImgData callback use the DownLoadData path; others load savePath and call
		// data.callback with (WWW, param).
		if(data.imgData.callback != null) {
			StartGetLocalWWW(data); 
		} else {
			StartGetLocalWWW(data.savePath, data.callback, data.param);
		}
	}
	
	private static void LoadedImgFromNet() {
		if(loadedList.Count <= 0) return;
		// StartCoroutine runs the coroutine up to its first yield before returning, so the WWW
		// request already exists when data.Gc() runs. Both branches of the switch do the same
		// thing.
		DownLoadData data = loadedList.Dequeue();
		switch(Native.i.NetSetting) {
		case NetSettings.GPRS:
			StartGetLocalWWWDown(data);
			break;
		default:
			StartGetLocalWWWDown(data);
			break;
		}
		data.Gc();
	}
	
	private static void DownLoadImg() {
		// Starts work when nothing is in flight or a spare slot remains in syncCnt.
		if(downList.Count <= 0) return;
		if(downEnd || syncCnt > 0){
			ThreadDown();
		}
	}
	
	public static void DownCall(DownLoadData data) {
		// Each completion frees the busy flag, and before the game is entered it also returns one
		// parallel slot.
		downEnd = true;
		if(!Global.i.isEnterGame) {
			syncCnt++;
		}
		// A WWW with an error or empty text, or a stored connection error, is requeued while
		// LoadCnt > 0. For example, LoadCnt 3 allows three attempts: ThreadDown lowers it to 2, 1
		// and 0, and the third failure falls through to delivery.
		if(data.www != null && (!CommonUtils.IsEmpty(data.wwwError) || CommonUtils.IsEmpty(data.wwwText))) { // die link
			if(data.imgData.LoadCnt > 0) {
				 AddDownLoadData(data);
				 return;
			}
		} else if(!CommonUtils.IsEmpty(data.error) && data.imgData.LoadCnt > 0) { // connect failed
			AddDownLoadData(data);
			return;
		}
		// From here on the result is final; setting LoadCnt to 0 makes GetWWW and DownloadFile
		// ignore later requests for this image.
		data.imgData.LoadCnt = 0;	// 成功或者不再重试就不加载了
		
		if(data != null){
			if(data.downCallback == null){ // old version
				loadedList.Enqueue(data);			
			}else data.downCallback(data);
		}
	}
	
	private static void ThreadDown() {
	
		// Marks a download in flight and uses up one spare slot if any remain.
		downEnd = false;
		if(syncCnt > 0){
			syncCnt--;
		}
		try{	
			// Takes the first entry in key order. An empty or null entry is discarded and the busy
			// flag is cleared so that the next tick can try again.
			DownLoadData data = downList.Values[0];
			if(data == null || data.imgData == null) {
				Debug.LogWarning("[GameUtil.ThreadDown] data data.imgData = null");
				downList.RemoveAt(0);
				downEnd = true;
				return;
			}
			// The retry budget is spent before the request starts. The entry is removed from the
			// queue so it only returns through DownCall's requeue.
			data.imgData.LoadCnt = data.imgData.LoadCnt - 1;
			downList.RemoveAt(0);
			// The version query forces a fresh copy per image version, for example "a.png" with
			// ImgVer 3 requests "a.png?v=3". DownCall is the completion handler.
			HTTPBase.DownloadFileThread(data.url + "?v=" + data.imgData.ImgVer, data.savePath, 
				new DownCallBack(DownCall), data);
		} catch(Exception ex){
			if(ex != null){
				Debug.LogWarning(ex.Message);
			}
			// Any failure drops the first entry and frees the busy flag so the queue keeps moving.
			downList.RemoveAt(0);
			downEnd = true;
		}
	}
	
	public static string GetDftFormatDate() {
		// Local time, formatted as "yyyy-MM-dd HH:mm:ss".
		return CommonUtils.GetFormatDate(DateTime.Now, "yyyy-MM-dd HH:mm:ss");
	}
	/// <summary>
	/// 得到指定字体的GUIText
	/// </summary>
	public static GUIText GetGUIText(Transform parent, string name, Color fontMat, TextAnchor anchor, float x, float y, string text){
		// Content-font text. All GUIText overloads end in FontTool.GetGUIText; the shorter ones
		// default x and y to 0 and text to empty.
		return GetGUIText(parent, name, FontType.CONTENT, fontMat, anchor, x, y, text);
	}
	public static GUIText GetGUIBtnText(Transform parent, string name, Color fontMat, TextAnchor anchor, float x, float y, string text){
		// Same as GetGUIText but with the button font.
		return GetGUIText(parent, name, FontType.BTN, fontMat, anchor, x, y, text);
	}
	public static GUIText GetGUIText(Transform parent, string name, FontType font, Color fontMat, TextAnchor anchor, float x, float y, string text){
		return FontTool.GetGUIText(parent, name, font, fontMat, anchor, x, y, text);
	}
	/// <summary>
	/// 得到指定字体的GUIText
	/// </summary>
	public static GUIText GetGUIText(Transform parent, string name, Color fontMat, TextAnchor anchor, float x, float y){
		return GetGUIText(parent, name, fontMat, anchor, x, y, string.Empty);
	}
	
	public static GUIText GetGUIText(Transform parent, string name, Color fontMat, TextAnchor anchor){
		return GetGUIText(parent, name, fontMat, anchor, 0, 0);
	}
	
	/// <summary>
	/// 得到一个默认橙色的GUIText
	/// </summary>
	/// <returns>
	/// The GUI text org mat.
	/// </returns>
	/// <param name='parent'>
	/// 父对象
	/// </param>
	/// <param name='name'>
	/// 对象名
	/// </param>
	/// <param name='anchor'>
	/// 文字起始点
	/// </param>
	/// <param name='x'>
	/// 坐标
	/// </param>
	/// <param name='y'>
	/// Y.
	/// </param>
	public static GUIText GetGUITextOrgMat(Transform parent, string name, TextAnchor anchor, float x, float y){
		// Orange-material variants; the shortest overload also defaults the anchor to
		// MiddleCenter.
		return GetGUITextOrgMat(parent, name, anchor, x, y, string.Empty);
	}
	
	public static GUIText GetGUITextOrgMat(Transform parent, string name, TextAnchor anchor, float x, float y, string text){
		return GetGUIText(parent, name, CustomColor.COLOR_ORG, anchor, x, y, text);
	}
	
	/// <summary>
	/// 获取按钮字体
	/// </summary>
	/// <returns>
	/// The GUI text btn mat mid center.
	/// </returns>
	/// <param name='parent'>
	/// 父对象
	/// </param>
	/// <param name='name'>
	/// 字体对象名称
	/// </param>
	/// <param name='x'>
	/// 字段值x
	/// </param>
	/// <param name='y'>
	/// 字段值y
	/// </param>
	/// <param name='text'>
	/// 字体文本值
	/// </param>
	public static GUIText GetGUITextBtnMatMidCenter(Transform parent, string name, float x, float y, string text){
		// Button font and COLOR_BTN, centred both ways.
		return GetGUIBtnText(parent, name, CustomColor.COLOR_BTN, TextAnchor.MiddleCenter, x, y, text);
	}
	
	public static GUIText GetGUITextBtnMat(Transform parent, string name, TextAnchor anchor, float x, float y, string text){
		return GetGUIBtnText(parent, name, CustomColor.COLOR_BTN, anchor, x, y, text);
	}
	
	public static GUIText GetGUITextOrgMat(Transform parent, string name, TextAnchor anchor){
		return GetGUITextOrgMat(parent, name, anchor, 0, 0);
	}
	public static GUIText GetGUITextOrgMat(Transform parent, string name){ return GetGUITextOrgMat(parent, name, TextAnchor.MiddleCenter); }
	
	public static void AlertLiteVer() {
		// The confirmation's OK button calls MobileNative.i.UpdLiteVer.
		MsgConfirmUI.i.Alert(true, new OkFunction(MobileNative.i.UpdLiteVer), null, "10118");
	}
	
	public static void AlertPower(string msgId, params string[] vals){
		// Special task "20002" is checked before the dialog opens, even if the player cancels; OK
		// opens the power page.
		TaskManager.ChkSpecialTaskById("20002");
		MsgConfirmUI.i.Alert(true, new OkFunction(CatShopUI.ActPowerPage), null, msgId, vals);
	}
	
	public static void AlertMoney() {
		// Message "10011" with OK opening the shop's bone page.
		MsgConfirmUI.i.Alert(true, new OkFunction(CatShopUI.OpenUIBone), null, "10011");
	}
	
	public static void AlertExpire(BagItem bItem){
		// Two item kinds (sub 0x4F000000 or subSub 0x40A30000) only get a delete prompt that sells
		// for 0; every other item gets the sell-or-renew dialog.
		ShopItem item = ShopMgr.i.GetAnyData(bItem.sId);
		if (bItem.sub == 0x4F000000 ||
			bItem.subSub == 0x40A30000)
		{  
			object[] param = new object[2] { bItem, 0 };
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.DEL_FLOWER,
				LocalLang.UITxtConst.BTNOK, LocalLang.UITxtConst.BTNCANCEL, new BtnClickCall(BagMgr.i.SaleItem), param);
			return;
		}else{
		// The sale price is computed before the null fallback below. A missing shop entry
		// therefore sells at saleGamePrice[0], while the renewal uses the fallback's cash price
		// saleRmbPrice[1].
		int salePrice = GetSalePrice(item, bItem.per);	// 出售价格
		if(item == null) {
			item = new ShopItem();
			item.nPrice = Constants.saleRmbPrice[1];
			item.isCash = true;
		}
		int money;
		string currency;
		// The balance checked and the currency label follow the buy type: leaf purchases use
		// leaves, cash items use allRMB, and everything else uses gameMoney.
		if(item.m_nBuyType == ShopMgr.BUY_TYPE.COLOR_LEAF_BUY){
			money = DataFactory.MyUserData.m_nLeaf;
			currency = LocalLang.CommConst.STR_LEAF;
		} else if(item.isCash){
			money = DataFactory.MyUserData.allRMB;
			currency = LocalLang.CommConst.STR_BONE;
		} else {
			money = DataFactory.MyUserData.gameMoney;
			currency = LocalLang.CommConst.STR_MONEY;
		}
		
		// Renewal costs renewPer × nPrice, or renewPerVIP7 × nPrice from VIP level 7 up, truncated
		// to int and at least 1. For example, 0.3 × 2 = 0.6 truncates to 0 and is raised to 1.
		int price = (int)(Constants.renewPer  * item.nPrice);
		if(DataFactory.MyUserData.vipLvl >= 7) {
			price = (int)(Constants.renewPerVIP7  * item.nPrice);
		}
		if(price < 1) price = 1; // 保证不会为0价
		currency = price + currency;
		
		object[] oSale = new object[]{ bItem, salePrice };
		object[] oRenew = new object[]{ bItem, item.isCash, price };
		// Too little money opens dialog type 6 offering only the sale. Otherwise type 5 offers the
		// sale on OK and the renewal on Cancel.
		if(price > money) { // 没钱
			MsgConfirmUI.i.Alert(6, new OkFunction(BagMgr.i.SaleItem), oSale, null, null, 
				"10100", bItem.std.name, currency, LocalLang.CommConst.NOT_ENOUGH, salePrice.ToString());
		} else {
			MsgConfirmUI.i.Alert(5, new OkFunction(BagMgr.i.SaleItem), oSale, new CancelFunction(BagMgr.i.RenewItem), oRenew, 
				"10100", bItem.std.name, currency, string.Empty, salePrice.ToString());
		}
			
	 }
	}
	
	public static int GetSalePrice(ShopItem item, float per){
		// Resale price from fixed tables: index 0 for item types 0x30000000 and 0x20000000, index
		// 1 otherwise; cash items use saleRmbPrice. A null item gives saleGamePrice[0]. An int
		// second argument selects the discount overload instead.
		if(item == null){
			
			return Constants.saleGamePrice[0];
		}
		
		
		bool isItem = item.type == 0x30000000 || item.type == 0x20000000;
		if(item.isCash){
			if(isItem){
				return Constants.saleRmbPrice[0];
			}else return Constants.saleRmbPrice[1];
		}else {
			if(isItem) return Constants.saleGamePrice[0];
			else return Constants.saleGamePrice[1];
		}
	}
	public static int GetLevel(int exp) 
	{
		// EXP_VALS holds rising thresholds. The scan from the top returns index + 1 of the highest
		// threshold not above exp. For example, with {0,100,300}, exp 150 stops at index 1 and
		// gives level 2. Below every threshold the result is 1.
		int length = Constants.EXP_VALS.Length;
		for (int i = length - 1; i >= 0; i--)
		{
			if (exp >= Constants.EXP_VALS[i])
			{
				return i+1;
			}
		}
		 return 1; 
	}
	/// <summary>
	/// 解压服务器送来的压缩文件
	/// </summary>
	public static string GzipUncompressStr(WWW res){
		try{
			// Data that fails to decompress is logged and returned as the raw response text.
			return UnZip(res.bytes);
		}catch(Exception ex){
			Debug.LogWarning("[GameUtils.GzipUncompressStr] " + res.text + "\n" + ex.Message + ex.StackTrace);
			return res.text;
		}
	}
	/// <summary>
    /// 解压缩
    /// </summary>
    /// <param name="byteArray">压缩数组</param>
    /// <returns></returns>
    public static string UnZip(byte[] byteArray)
    {
		// Reads the gzip stream in 256-byte chunks into memory and decodes the bytes with
		// Encoding.Default, whose code page depends on the platform. A read failure is rethrown
		// with a "GZipcompress error:" prefix.
		string returnValue = "";
        //用GZipInputStream解压缩
        GZipInputStream GZipInput = new GZipInputStream(new MemoryStream(byteArray));
        MemoryStream OutStream = new MemoryStream();
        try
        {
            int unit = 0;
            byte[] buffer = new byte[256];
            while ((unit = GZipInput.Read(buffer, 0, buffer.Length)) != 0)
            {
                OutStream.Write(buffer, 0, unit);
            }
        }
        catch (Exception ex)
        {
            throw new Exception("GZipcompress error:" + ex.Message);
        }

		 returnValue = System.Text.Encoding.Default.GetString(OutStream.ToArray());
		return returnValue;
    }
	
	/// <summary>
	/// 判断当前操作对象是否是已经加载的对象
	/// </summary>
	/// <returns><c>true</c>, if now user identifier was checked, <c>false</c> otherwise.</returns>
	/// <param name="userId">User identifier.</param>
	public static bool ChkNowUserId(string userId) {
		// In the player's own room the id must be the player's; while visiting it must be the
		// visited user's.
		return Global.i.IsMyRoom && userId == DataFactory.MyUserId || 
			!Global.i.IsMyRoom && userId == DataFactory.VisitUserId;
	}
	
	public static int GetVIPLvlByVal(int vipVal) {
		int rtn = 0;
		// Returns the index of the highest VIP_VAL_ARR entry not above vipVal, with 0 below every
		// entry. Unlike GetLevel, no 1 is added.
		for(int i = Constants.VIP_VAL_ARR.Length - 1; i >= 0; i--) {
			if(vipVal >= Constants.VIP_VAL_ARR[i]) {
				rtn = i;
				break;
			}
		}
		return rtn;
	}
	
	public static int GetVIPLvlByExpire(int testLv, string expire) {
		// An empty expiry or one already past gives 0; otherwise testLv is returned unchanged.
		bool noVIP = CommonUtils.IsEmpty(expire) ||	// 非VIP
		(CommonUtils.DateParse(expire).Subtract(DateTime.Now).TotalSeconds < 0);	// or VIP过期
		return noVIP ? 0 : testLv;
	}
	
	public static int GetVIPLvlByExpire(int lvl, int testLvl, string expire) {
		// The larger of the stored level and the expiry-checked test level.
		int tmpLvl = GetVIPLvlByExpire(testLvl, expire);
		return lvl > tmpLvl ? lvl : tmpLvl;
	}
	
	/// <summary>
	/// 计算折扣价格
	/// 原价乘以折扣系数
	/// 如果原价不为0，折扣后最低为1
	/// </summary>
	/// <returns>
	/// The sale off price.
	/// </returns>
	public static int GetSaleOffPrice(int price, float off) {
		
		// The price is floored after the discount. A free item stays 0, and any paid item costs at
		// least 1: 3 × 0.3 = 0.9 floors to 0 and becomes 1, while 10 × 0.8 gives 8.
		bool priceFree = price == 0;
		price = Mathf.FloorToInt(price * off);
		return priceFree ? price : (price < 1 ? 1 : price);
	}
	
	/// <summary>
	/// Gets the sale price.返回打折之后的价格
	/// </summary>
	/// <returns>
	/// The sale price.
	/// </returns>
	public static int GetSalePrice(ShopItem item, int price) {
		// item 已类型需要打折
		return IsSaleOff(item) ? GetSaleOffPrice(price, ShopMgr.i.saleOff) : price;
	}
	
	/// <summary>
	/// 当前物品是否需要进行打折
	/// 1. 物品打折系数不为1
	/// 2. 狗狗不需要打折
	/// </summary>
	/// <returns>
	/// <c>true</c> if the specified item is sale off; otherwise, <c>false</c>.
	/// </returns>
	public static bool IsSaleOff(ShopItem item) {
		
		// Leaf purchases never get the discount.
		if(item.m_nBuyType == ShopMgr.BUY_TYPE.COLOR_LEAF_BUY){ // 不是使用狗币兑换的不享受折扣
			return false;
		}
		// A discount must be active (saleOff < 1). With that, the item qualifies when it is
		// neither sTypeIdx 5 nor sub 0x4F000000, because && binds first, or when it is sub
		// 0x60200000.
		return ShopMgr.i.saleOff < 1 && (item.sTypeIdx != 5 && item.sub != 0x4F000000 || item.sub == 0x60200000);
	}
	
	public static bool IsOnline(string date){
		// Counts as online when the last-seen time is less than 12 minutes ago. An empty date is
		// offline, and a time in the future gives negative minutes, so it counts as online.
		if(CommonUtils.IsEmpty(date)) return false;
		DateTime dt = CommonUtils.DateParse(date);
		double minutes = DateTime.Now.Subtract(dt).TotalMinutes;
        return minutes < 12;
	}
	
	/// <summary>
	/// 判断饥饿度 清洁度  健康值 是否达到允许的最小值，不允许 进行游戏交互
	/// </summary>
	/// <returns><c>false</c> 不满足所有的条件, <c>true</c> 满足所有的条件.</returns>
	public static bool IsEnoughProp(GameData gameData)
	{
        // The labels are read from LocalLang once and kept, so later changes to those strings are
        // not picked up.
        if (INTER_NEED_PROP == null)
        {
            INTER_NEED_PROP = new string[] { 
                LocalLang.CommConst.INTER_NEED_1,
                LocalLang.CommConst.INTER_NEED_2,
                LocalLang.CommConst.INTER_NEED_3 };
        }

		// Checks hunger, water and cleanliness in that order and alerts only the first one below
		// its minimum.
		if (gameData.Hunger < Constants.INTER_NEED_PROP_VAL[0])
		{
			MsgConfirmUI.i.Alert("10086", new string[]{ INTER_NEED_PROP[0]});
			return false;
		}
		if (gameData.Water < Constants.INTER_NEED_PROP_VAL[1])
		{
			MsgConfirmUI.i.Alert("10086", new string[]{INTER_NEED_PROP[1]});
			return false;
		}
		if (gameData.Clean < Constants.INTER_NEED_PROP_VAL[2])
		{
			MsgConfirmUI.i.Alert("10086", new string[]{INTER_NEED_PROP[2] });
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Gets a value indicating whether this instance is daily recharge.
	/// </summary>
	/// <value>
	/// <c>true</c> if this instance is daily recharge; otherwise, <c>false</c>.
	/// </value>
	public static bool IsByRcd {
		get {
			// True on Monday through Wednesday of the server date; IsByVote covers Thursday and
			// Friday, so weekends match neither.
			return BaseData.nowServerDateTime.DayOfWeek == DayOfWeek.Monday
				|| BaseData.nowServerDateTime.DayOfWeek == DayOfWeek.Tuesday
				|| BaseData.nowServerDateTime.DayOfWeek == DayOfWeek.Wednesday;
		}
	}
	
	public static bool IsByVote {
		get {
			return BaseData.nowServerDateTime.DayOfWeek == DayOfWeek.Thursday
				|| BaseData.nowServerDateTime.DayOfWeek == DayOfWeek.Friday;
		}
	}
	
	 /// <summary>
    /// 创建一个物品在场景内
    /// </summary>
    /// <param name="item">物品</param>
    public static void AddItemToSence(BagItem item)
    {
        // Places the item at (Cons.hScrnH, Cons.hScrnV) only if ItemManager does not already hold
        // its key.
        if (!ItemManager.ContainsItem(item.key))
        {
            Vector3 iPosi = new Vector3(Cons.hScrnH, Cons.hScrnV, 0);
            AddItemToScene(item, iPosi);
        }
    }
    
	/// <summary>
	/// 检测背包物品使用条件
	/// </summary>
	/// <param name="item">条件物品</param>
	public static void CheckUseCondition(BagItem item)
	{	
		// sId "30600201" requires player level 30 or more and storage_maxdogs below
		// MAX_STORAGE_DOG_CNT.
		if(item.sId == "30600201")
		{
			if(DataFactory.MyUserData.level < 30)
			{
				Debug.Log("[GameUtils]  CheckUseCondition 当前等级无法使用仓库功能");
				TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, string.Format(LocalLang.STORAGE_USE_LV,30), LocalLang.OK);
				return;	
			}
			else if(item.sId == "30600201")
			{
				if( DataFactory.MyUserData.storage_maxdogs >= Constants.MAX_STORAGE_DOG_CNT)
				{
				Debug.Log("[GameUtils]  CheckUseCondition 仓库拓展达到上限");
				TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, string.Format(LocalLang.STORAGE_REACH_MAX, Constants.MAX_STORAGE_DOG_CNT), LocalLang.OK);
				return;	
				}
			}
		}
		
		// sId "30600101" is refused once foreverCardCnt reaches MAX_DOG_CNT - 2.
		if(item.sId=="30600101" && DataFactory.MyUserData.foreverCardCnt >= Constants.MAX_DOG_CNT - 2)
		{
			Debug.Log("[GameUtils]  CheckUseCondition 领养数量达到上限 ： " + DataFactory.MyUserData.foreverCardCnt);
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT,LocalLang.ADOPTION_REACH_MAX,LocalLang.OK);
			return;
		}
		if(item.sId=="30600102")
		{
			Debug.Log("[GameUtils]  CheckUseCondition 领养数量 " + (DataFactory.MyUserData.liveDogCnt-2));
			// liveDogCnt - 2 >= MAX_DOG_CNT - 2 is the same as liveDogCnt >= MAX_DOG_CNT.
			if(DataFactory.MyUserData.liveDogCnt-2 >= Constants.MAX_DOG_CNT - 2)
			{
				Debug.Log("[GameUtils]  CheckUseCondition 领养数量达到上限 ： " + (DataFactory.MyUserData.liveDogCnt-2));
				TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT,LocalLang.ADOPTION_REACH_MAX,LocalLang.OK);
				return;
			}
		}
		
		// Items that pass every check get a confirmation whose OK sends the use request for the
		// currently selected dog.
		GameData dogData = DataFactory.GetData<GameData>(DogMgr.nowSltName);
		MsgConfirmUI.i.Alert(true, new OkFunction(UseCards), 
			new object[]{ item, dogData.UserId, dogData.dogId }, null, null, "10330", new string[] { item.std.name });
	}

	/// <summary>
	/// 使用礼包
	/// </summary>
	/// <param name="item">礼包Item</param>
	public static void UseLiBao(BagItem item){
		
		GameData dogData = DataFactory.GetData<GameData>(DogMgr.nowSltName);
		// OK goes through DoUseLiBao, which sends the use request for the selected dog and its
		// owner.
		MsgConfirmUI.i.Alert(true, new OkFunction(DoUseLiBao), 
			new object[]{ item, dogData.UserId, dogData.dogId }, null, null, "10330", new string[] { item.std.name });
	}
	
	/// <summary>
	/// 使用蛋
	/// </summary>
	/// <param name="item">BagItem</param>
	public static void UseEgg(BagItem item){
		NActEgg.OpenUI(item);
	}
	
	/// <summary>
	/// 使用魔法药片
	/// </summary>
	/// <param name="item">BagItem</param>
	public static void UseSpecialPill(BagItem item){
		
		GameData dogData = DataFactory.GetData<GameData>(DogMgr.nowSltName);
		string snTipKey = string.Empty;
		// Each listed sId has its own message key; any other id leaves snTipKey as string.Empty.
		switch(item.sId){
		case "30700001":
			snTipKey = "10344";
			break;
		case "30700002":
			snTipKey = "10345";
			break;
		case "30700003":
			snTipKey = "10346";
			break;
		}
		MsgConfirmUI.i.Alert(true, new OkFunction(DoSpecialPill), 
			new object[]{ item, dogData.UserId, dogData.dogId }, null, null, snTipKey, item.std.name);
	}
	
	/// <summary>
	/// 加载场景，防止循环加载
	/// </summary>
	/// <param name="lvlName">lvlName</param>
	public static AsyncOperation LoadLevel(string lvlName)
	{
		// Returns null only when the same level is already loading. A different name, or no load
		// in progress, starts a new asynchronous load.
		if(Application.isLoadingLevel && loadingLvlName == lvlName) return null;
		AsyncOperation sync = Application.LoadLevelAsync(lvlName);
		loadingLvlName = lvlName;
		return sync;
	}
	
	/// <summary>
	/// 使用魔法符文
	/// </summary>
	/// <param name="item">prop</param>
	public static void UseMagicalRune(BagItem item)
	{
		// The array carries only the item; DoUseMagicalRune adds the player id and dog id 0.
		MsgConfirmUI.i.Alert(true, new OkFunction(DoUseMagicalRune), 
			new object[]{ item }, null, null, "10349", new string[] { item.std.name });
	}
	
	public static void InitEvent(UIEventListener.VoidDelegate callBack, params GameObject[] btns)
	{
		// A null array is ignored. UIEventListener.Get attaches a listener when one is missing,
		// and onClick is replaced, not added to, so earlier click handlers are dropped.
		if (btns != null)
		{
			foreach (GameObject btn in btns)
			{
				if (UIEventListener.Get(btn) != null)
				{
					UIEventListener.Get(btn).onClick = callBack;
				}
			}
		}
	}
	
	/// <summary>
	/// 统一设置节点 active
	/// </summary>
	/// <param name="state">状态</param>
	/// <param name="tfs">节点列表</param>
	public static void SetActive(bool state, params Transform[] tfs)
	{
		// Null entries are skipped. Unlike the GameObject overload, this one always uses
		// NGUITools.SetActiveSelf; which overload runs depends on the argument type.
		for (int i = 0; i < tfs.Length; i++)
		{
			if (tfs[i] == null) continue;
			GameObject obj = tfs[i].gameObject;
			if(obj == null) continue;
			NGUITools.SetActiveSelf(obj, state);
		}
	}
	/// <summary>
	/// set button text.
	/// </summary>
	/// <param name="txt">按钮文字</param>
	public static void SetBtnText(GameObject obj, string txt)
	{
		// A null object or null text leaves the label unchanged; otherwise the first direct child
		// with a UILabel receives the text.
		if (null == obj || txt == null) return;
		SetUILabelText(GetBtnLabel(obj), txt);
	}
	
	public static void InitFont(params TextMesh[] meshs)
	{
		// Does nothing before Global.i exists; each mesh gets the shared font and font material.
		if(meshs != null && Global.i != null){
			for (int i = 0; i < meshs.Length; i++){
				meshs[i].font = Global.i.nFont;
				meshs[i].GetComponent<Renderer>().material = Global.i.nFontMat;		
			}
		}
	}
	
	/// <summary>
	/// 通过父对象得到UILabel
	/// </summary>
	public static UILabel GetBtnLabel(GameObject obj)
	{
		if (null == obj) return null;
		
		Transform t = obj.transform;
		Transform t1 = null;
		UILabel label = null;
		// Only direct children are searched, in child order; a label deeper in the hierarchy is
		// not found, and null is returned.
		for (int i = 0; i < t.childCount; i++)
		{
			t1 = t.GetChild(i);
			label = t1.GetComponent<UILabel>();
			if (label != null)
				break;
		}
		if (null == label)
		{
			return null;
		}
		else
		{
			return label;
		}
	}
	/// <summary>
	/// Sets the UI label text.
	/// </summary>
	/// <param name="lab">Lab.</param>
	/// <param name="txt">Text.</param>
	public static void SetUILabelText(UILabel lab, string txt)
	{
		if (null == lab)
		{
			return;
		}
		
		try
		{
			// Null text is shown as empty, and if the setter throws, the label is set to empty
			// instead.
			lab.text = txt == null ? string.Empty : txt; 
		}
		catch (Exception)
		{
			lab.text = string.Empty; 
		}
	}
}

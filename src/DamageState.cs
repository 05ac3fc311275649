/*
 * Shows a floating sprite above a unit, either a damage-state picture or a skill name, and fades
 * it out. Either Set overload builds one child quad from the DamageState prefab with its own
 * material, then places this object above the target's local position. SetEffect then starts the
 * fade. Update lowers the alpha each frame and destroys the object once it reaches zero, and
 * OnDestroy then frees the materials made in Set.
 */
using UnityEngine;
/// <summary>
/// 发生伤害时  出现的效果
/// </summary>
public class DamageState : MonoBehaviour {
	/// <summary>
	/// Child quads whose alpha is faded; the Set overloads only ever fill index 0.
	/// </summary>
	private GameObject[] nums;
	/// <summary>
	/// Current alpha, set to 1 by SetEffect and falling toward 0.
	/// </summary>
	float damageA;
	/// <summary>
	/// Keeps Update from fading anything until SetEffect has run.
	/// </summary>
	bool isInited=false;
	/// <summary>
	/// 攻击
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="idtf">Idtf.</param>
	public void Set(DamageStateType type,IDTransform idtf){
		Texture tex = Resources.Load ("battle/Textures/damageState/"+type)as Texture;
		if(tex==null){
			Destroy(gameObject);
		}
		isInited=false;
		nums=new GameObject[1];
		GameObject prefab=Resources.Load("battle/Prefab/DamageState")as GameObject;
		nums[0]=Object.Instantiate(prefab)as GameObject;
		// Each quad gets a new material so its alpha changes affect only this quad; OnDestroy
		// destroys it.
		nums[0].GetComponent<Renderer>().material=new Material(Shader.Find("Custom/Unlit/Transparent Turn Color"));
		nums[0].transform.parent=transform;
		nums[0].layer=gameObject.layer;
		nums[0].transform.localEulerAngles=Vector3.zero;
		nums[0].transform.localPosition=new Vector3(0,0,5);
		nums[0].GetComponent<Renderer>().material.mainTexture=tex;

		// Height is the target's y plus 30, so a BigBaoQ boss gets 70 in total and a Golem boss
		// gets 50.
		Vector3 tvec3=new Vector3(idtf.tf.localPosition.x,idtf.tf.localPosition.y+30,idtf.tf.localPosition.z);
		if (idtf.id.IsBoss&&idtf.id.BossType==(int)BossType.BigBaoQ) {  
			tvec3.y+=40;
		}else if(idtf.id.IsBoss&&idtf.id.BossType==(int)BossType.Golem){  
			tvec3.y+=20;
		}


		transform.localPosition=tvec3;

		SetEffect();
	}

	/// <summary>
	/// 特技的名字
	/// </summary>
	/// <param name="skid">Skid.</param>
	/// <param name="idtf">Idtf.</param>
	public void Set(SkillTable skid,IDTransform idtf){
		Debug.Log("set skill ----------------------------------------");
		// With no skill there is no name to show, so nothing is created or armed.
		if (skid==SkillTable.None) {
			return;
		}
		isInited=false;
		nums=new GameObject[1];
		GameObject prefab=Resources.Load("battle/Prefab/DamageState")as GameObject;
		nums[0]=Object.Instantiate(prefab)as GameObject;
		nums[0].GetComponent<Renderer>().material=new Material(Shader.Find("Custom/Unlit/Transparent Turn Color"));
		nums[0].transform.parent=transform;
		nums[0].layer=gameObject.layer;
		nums[0].transform.localEulerAngles=Vector3.zero;
		nums[0].transform.localPosition=new Vector3(0,0,5);
		// The skill-name texture is looked up by the skill's numeric enum value.
		nums[0].GetComponent<Renderer>().material.mainTexture=Resources.Load("battle/Textures/skillName/"+(int)skid)as Texture;
		
		//位置是角色的中心
		Vector3 tvec3=new Vector3(idtf.tf.localPosition.x,idtf.tf.localPosition.y+30,idtf.tf.localPosition.z);
		if (idtf.id.IsBoss&&idtf.id.BossType==(int)BossType.BigBaoQ) {  
			tvec3.y+=40;
		}else if(idtf.id.IsBoss&&idtf.id.BossType==(int)BossType.Golem){  
			tvec3.y+=20;
		}
		
		
		transform.localPosition=tvec3;

		SetEffect();
	}

	/// <summary>
	/// 设置
	/// </summary>
	void SetEffect(){
		damageA=1;
		isInited=true;
	}
	
	void Update () {
		if(isInited){
			if(damageA>0){
				float lightsPower=0.8f;
				// The fade rate is 0.8 per second, so starting from 1 the alpha reaches 0 after
				// about 1.25 seconds.
				lightsPower=lightsPower*Time.deltaTime;
				damageA-=lightsPower;
				for(int i=0;i<nums.Length;i++){
					if(nums[i]==null)continue;
					if (i==0) {
						if (nums[0]!= null) {
							Color clt=nums[i].GetComponent<Renderer>().material.color;
							// Only alpha changes; the colour channels are kept.
							nums[i].GetComponent<Renderer>().material.color=new Vector4(clt.r,clt.g,clt.b,damageA);
						}
					}else{
						Color clt=nums[i].GetComponent<Renderer>().material.color;
						nums[i].GetComponent<Renderer>().material.color=new Vector4(clt.r,clt.g,clt.b,damageA);
					}
				}
			}else{
				Destroy(gameObject);
			}
		}
	}
	
	void OnDestroy(){
		if(nums==null)return;
		for(int i=0;i<nums.Length;i++){
			if(nums[i]==null)continue;
			// Materials created at runtime are not freed along with the GameObject, so each one is
			// destroyed here.
			Material mat=nums[i].GetComponent<Renderer>().sharedMaterial;
			if(mat!=null)Destroy(mat);
		}
	}

	void Test(){

	}

}

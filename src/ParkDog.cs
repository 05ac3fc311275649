/*
 * Represents one dog that walks past in the current scene. The constructor builds a model, places
 * it at one edge at a random depth, and either leaves it standing or gives it a signed speed.
 * Update moves the model and any head sprite along x each frame. Once the model is past maxH,
 * Update recycles the dog and removes it from the scene's passers list. Toggle stops the dog and
 * opens the neighbour info panel, requesting the user first when none is cached, and ActInfo
 * completes that request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParkDog {
  public string uId;
  public User u;
  
  BaseDogScript model;
  Transform head;
  
  float initS, currS;
  bool isInfo;
  
  float maxH = 500;
  
  public ParkDog (GameData gd) {
    // The dog starts at x -sign*maxH and its speed carries the same sign, so it walks toward the
    // far edge. For example, sign 1 starts at -500 and moves toward +500.
    int sign = Tool.IsRdm(0.5f) ? 1 : -1;             // A coin flip 
    
    model = DogMgr.i.BldDog(gd);                      // Build dog model 
    model.pDog = this;
    if (Global.i.loc == Locale.AuctionStreet) {
      AuctionStreetScene.i.InitDog(model.transform, sign);
      Tool.CompX(model, -sign * maxH);
      
      float z = Tool.Rdm(-30, 15);
      Tool.CompDeltaZ(model, z);
      // Standing dogs keep initS at 0, so any later Go call returns early and they never start
      // walking.
      if (Tool.IsRdm(0.1f)) {                         // 10% standing
        Stop();
      } else {
        initS = Tool.Rdm(AuctionStreetScene.i.dogMinSpeed, AuctionStreetScene.i.dogMaxSpeed);
        initS *= sign;
        Go();
      }
    } else if (Global.i.loc == Locale.BeautyPark) {
      BeautyPark.i.InitDog(model.transform, sign);
      Tool.CompX(model, -sign * maxH);
      
      float z = Tool.Rdm(-30, 15);
      Tool.CompDeltaZ(model, z);
      if (Tool.IsRdm(0.1f)) {                         // 10% standing
        Stop();
      } else {
        initS = Tool.Rdm(BeautyPark.i.dogMinSpeed, BeautyPark.i.dogMaxSpeed);
        initS *= sign;
        Go();
      }
    } else {
      Park.i.InitDog(model.transform, sign);
      Tool.CompX(model, -sign * maxH);
      
      float z = Tool.Rdm(-30, 15);
      Tool.CompDeltaZ(model, z);
      if (Tool.IsRdm(0.1f)) {                         // 10% standing
        Stop();
      } else {
        initS = Tool.Rdm(Park.i.dogMinSpeed, Park.i.dogMaxSpeed);
        initS *= sign;
        Go();
      }
    }
    
    uId = gd.UserId;
    // A negative sign or a standing dog always passes this check, so only fast rightward walkers
    // skip the head image.
    if (initS < 90) {
      GameUtils.GetImg(uId, GetImgBack, null);
    }
  }
  
  public Vector3 posi {
    get { return model.transform.position; }
  }
  
  public bool isHeadAct {
    set {
      if (head == null)
        return;
      Tool.ActComp(value, head);
    }
  }
  
  public void Update () {
    UpdH();
  }
  
  void UpdH () {
    float speed = 0;
    if (Global.i.loc == Locale.AuctionStreet) {
      // When the scene is not updating dogs, its dogSpeed is subtracted, so even a standing dog
      // (currS 0) moves by -dogSpeed.
      speed = AuctionStreetScene.i.isUpdDog ? currS : currS - AuctionStreetScene.i.dogSpeed;
    } else {
      speed = Park.i.isUpdDog ? currS : currS - Park.i.dogSpeed;
    }
    if (speed == 0)
      return;
    
    float d = Time.deltaTime * speed;
    
    // The value returned here is what gets compared with maxH to decide recycling.
    float modelHeight = Tool.CompDeltaX(model, d);
    if (head != null)
      Tool.CompDeltaX(head, d);
    if (Global.i.loc == Locale.AuctionStreet) {
      // The auction street recycles at maxH, the same edge the dog starts from.
      if (Mathf.Abs(modelHeight) > maxH) {
        Gc();
        AuctionStreetScene.i.passers.Remove(this);
      }
    } else if (Mathf.Abs(modelHeight) > maxH) {
      Gc();
      if (Global.i.loc == Locale.Park) {
        Park.i.passers.Remove(this);
      }
    }
  }
  
  public void Toggle () {
    if (Global.i.loc == Locale.BeautyPark) return;
    
    // Toggling the dog already shown in the panel closes the panel instead.
    if (this == NbInfo.i.dog) {
      NbInfo.i.Unact();
    } else {
      Stop();
      if (u == null)
        u = ParkMgr.i.GetUser(uId);
      if (u == null) {
        // isInfo blocks duplicate requests until ActInfo clears it.
        if (!isInfo) {
          isInfo = true;
          ParkMgr.i.ReqNbInfo(uId, ActInfo);
        }
      } else {
        NbInfo.i.ActDog(this);
      }
    }
  }
  
  public void ActInfo (JSONObject jo) {
    if (NbInfo.i == null)
      return;
    
    isInfo = false;
    // The panel stays closed if the dog was recycled or set walking again before the reply
    // arrived.
    if (model == null || currS > 0) {
      return;
    }
    u = new User(jo);
    NbInfo.i.ActDog(this);
  }
  
  void GetImgBack (string uId, Texture tt, object param) {
    if (tt == null)
    {
      Debug.LogWarning("[ParkDog.GetImgBack] Callback texture is null. uId: " + uId);
      return;
    }
    
    if (Park.i == null || model == null)
      return;

    head = Tool.Inst<Transform>(Park.i.stdHead);
    head.name = uId;
    head.GetComponent<Renderer>().material.mainTexture = tt;
    
    // The head starts 8 units above the model, then shifts by the same delta as the model in UpdH.
    head.position = model.transform.position + 8 * Vector3.up;
  }
  
  void Stop () {
    currS = 0;
    model.ParkStand();
  }
  
  public void Go () {
    // This covers standing dogs and dogs already passed to Gc.
    if (initS == 0 || model == null) {
      return;
    }
    currS = initS;
    if (Global.i.loc == Locale.AuctionStreet) {
      AuctionStreetScene.i.DogGoFreq(model, currS);
    } else if (Global.i.loc == Locale.BeautyPark) {
      BeautyPark.i.DogGoFreq(model, currS);
    } else {
      Park.i.DogGoFreq(model, currS);
    }
  }
  
  public void Gc () {
    DogMgr.i.GcDog(model);
    // Nulling the model lets Go, ActInfo and GetImgBack detect a recycled dog.
    model = null;
    if (head != null)
      Tool.Destroy(head);
    
    if (Global.i.loc == Locale.BeautyPark) {
      if (this == BeautyParkNbInfo.i.dog)
        BeautyParkNbInfo.i.Unact();
    } else {
      if (this == NbInfo.i.dog)
        NbInfo.i.Unact();
    }
  }
}

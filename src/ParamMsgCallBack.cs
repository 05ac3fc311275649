/*
 * Any method that takes one JSONObject and returns nothing fits this delegate.
 */
using UnityEngine;

public delegate void ParamMsgCallBack(JSONObject json);

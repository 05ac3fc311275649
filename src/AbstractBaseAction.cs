using UnityEngine;

public abstract class AbstractBaseAction {
	public virtual void DoProcess(JSONObject json) {}
	public virtual void DoSuccess(JSONObject json) {}
	public virtual void DoFail(JSONObject json) {}
}

/*
 * Renders a camera-facing panel with name, state and stage text plus an HH:MM:SS countdown drawn
 * by eight NumberGO objects. Init must run first: it creates and lays out the digits and leaves
 * the panel fully transparent, with showProcess off. A caller raises myAlpha and sets showProcess.
 * Each ShowProcessTime call then refreshes the text and digits, applies the current alpha and
 * lowers it by 0.01, deactivating the object once alpha reaches zero.
 */
using UnityEngine;

public class ShowTime : MonoBehaviour
{
    [HideInInspector]
    public bool showProcess;
    /// <summary>
    /// Each time unit uses two NumberGO objects: the field without 2 holds the tens digit and the
    /// field with 2 holds the ones digit.
    /// </summary>
    private NumberGO hourGO;
    private NumberGO minGO;
    private NumberGO secGO;
    private NumberGO hourGO2;
    private NumberGO minGO2;
    private NumberGO secGO2;
    private NumberGO markColonOne;
    private NumberGO markColonTwo;
    /// <summary>
    /// delta is the alpha change per ShowProcessTime call, so a panel started at alpha 1 fades out
    /// in about 100 calls.
    /// </summary>
    private float delta = -0.01f;
    public Transform bg;
    public Transform name;
    public Transform state;
    public Transform stage;
    public Transform stageNext;
    public Transform btnQuickHarvest;
    public TextMesh txtQuickHarvest;
    public Transform tfBg;
    public Transform tfWater;

    [HideInInspector]
    public float myAlpha;
    [HideInInspector]
    public float tagTime;
    private Quaternion direction = new Quaternion();

    public void Init()
    {

        hourGO = GameUtils.NewNumber(3);
        minGO = GameUtils.NewNumber(3);
        secGO = GameUtils.NewNumber(3);
        hourGO2 = GameUtils.NewNumber(3);
        minGO2 = GameUtils.NewNumber(3);
        secGO2 = GameUtils.NewNumber(3);
        markColonOne = GameUtils.NewNumber(3);
        markColonTwo = GameUtils.NewNumber(3);
        hourGO.transform.parent = transform;
        minGO.transform.parent = transform;
        secGO.transform.parent = transform;
        hourGO2.transform.parent = transform;
        minGO2.transform.parent = transform;
        secGO2.transform.parent = transform;
        markColonOne.transform.parent = transform;
        markColonTwo.transform.parent = transform;
        // Digits run right to left in X: hour tens at 4, hour ones at 0, colon at -1, minutes at
        // -7 and -11, colon at -12, seconds at -18 and -22. All are shifted by (17, -5), so hourGO
        // sits at (21, 2, 10).
        int moveX = 17;
        int moveY = -5;
        hourGO.transform.localPosition = new Vector3(4 + moveX, 7 + moveY, 10);
        minGO.transform.localPosition = new Vector3(-7 + moveX, 7 + moveY, 10);
        secGO.transform.localPosition = new Vector3(-18 + moveX, 7 + moveY, 10);
        hourGO2.transform.localPosition = new Vector3(0 + moveX, 7 + moveY, 10);
        minGO2.transform.localPosition = new Vector3(-11 + moveX, 7 + moveY, 10);
        secGO2.transform.localPosition = new Vector3(-22 + moveX, 7 + moveY, 10);
        markColonOne.transform.localPosition = new Vector3(-1 + moveX, 7 + moveY, 10);
        markColonTwo.transform.localPosition = new Vector3(-12 + moveX, 7 + moveY, 10);
        hourGO.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        minGO.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        secGO.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        hourGO2.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        minGO2.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        secGO2.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        markColonOne.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        markColonTwo.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        myAlpha = 0f;
        tagTime = 0f;
        showProcess = false; //创建后马上消失
        // Only z of the name text is moved, to 10, matching the depth of the digits.
        Vector3 pos = name.localPosition;
        pos.z = 10;
        name.localPosition = pos;
        setAlpha(this.myAlpha);

        ShowCountDown(false);
    }

    void Start()
    {

        // direction copies the local rotation's components and adds 180 to the raw y component.
        // Update multiplies the camera rotation by it every frame.
        direction.x = this.transform.localRotation.x;
        direction.y = this.transform.localRotation.y + 180;
        direction.z = this.transform.localRotation.z;
        direction.w = this.transform.localRotation.w;
    }
    void Update()
    {
        transform.rotation = Garden.i.cameraToLookAt.transform.rotation * direction;
    }
    public void ShowProcessTime(string pName, string pState, string pStage, string pStageNext, float totalSeconds)
    {
        if (!showProcess)
        {
            return;
        }

        // Example: 3725 seconds gives 1 hour, 2 minutes and 5 seconds, so the digit pairs read 0
        // 1, 0 2 and 0 5.
        int hour = (int)(totalSeconds / 3600) / 10;
        int min = (int)((totalSeconds % 3600) / 60) / 10;
        int sec = (int)(totalSeconds % 60) / 10;
        int hour2 = (int)(totalSeconds / 3600) % 10;
        int min2 = (int)((totalSeconds % 3600) / 60) % 10;
        int sec2 = (int)(totalSeconds % 60) % 10;
        name.gameObject.GetComponent<TextMesh>().text = pName;
        state.gameObject.GetComponent<TextMesh>().text = pState;
        stage.gameObject.GetComponent<TextMesh>().text = pStage;
        stageNext.gameObject.GetComponent<TextMesh>().text = pStageNext;
        // The cast truncates, so any value above -2 and no more than -1 selects the dash display,
        // with the countdown background and digits hidden.
        if ((int)totalSeconds == -1)
        {
            ShowCountDown(false);
            hourGO.SetMark("-");
            minGO.SetMark("-");
            secGO.SetMark("-");
            hourGO2.SetMark("-");
            minGO2.SetMark("-");
            secGO2.SetMark("-");
        }
        else
        {
            ShowCountDown(true);
            hourGO.ChgNumber(hour);
            minGO.ChgNumber(min);
            secGO.ChgNumber(sec);
            hourGO2.ChgNumber(hour2);
            minGO2.ChgNumber(min2);
            secGO2.ChgNumber(sec2);
        }

        setAlpha(myAlpha);
        markColonOne.SetMark("colon");
        markColonTwo.SetMark("colon");

        // Alpha is applied before it is lowered, so a call with myAlpha still at 0 applies 0,
        // drops it to -0.01 and deactivates the object.
        myAlpha = myAlpha + delta;
        if (myAlpha <= 0)
        {
            showProcess = false;
            gameObject.SetActive(false);

        }
    }

    public void setAlpha(float alpha)
    {
        bg.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, alpha);
        tfBg.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, alpha);
        tfWater.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, alpha);
        // All four text objects and the quick-harvest controls take their RGB from the name text's
        // current color, changing only alpha.
        Color color = name.GetComponent<Renderer>().material.color;
        name.GetComponent<Renderer>().material.color = new Color(color.r, color.g, color.b, alpha);
        state.GetComponent<Renderer>().material.color = new Color(color.r, color.g, color.b, alpha);
        stage.GetComponent<Renderer>().material.color = new Color(color.r, color.g, color.b, alpha);
        stageNext.GetComponent<Renderer>().material.color = new Color(color.r, color.g, color.b, alpha);

        // The quick-harvest button and text are shown, and recolored, only in the player's own
        // room.
        btnQuickHarvest.gameObject.SetActive(Global.i.IsMyRoom);
        txtQuickHarvest.gameObject.SetActive(Global.i.IsMyRoom);
        if (Global.i.IsMyRoom)
        {
            btnQuickHarvest.GetComponent<Renderer>().material.color = new Color(color.r, color.g, color.b, alpha);
            txtQuickHarvest.gameObject.GetComponent<Renderer>().material.color = new Color(color.r, color.g, color.b, alpha);
        }

        hourGO.ChgAlpha(alpha);
        minGO.ChgAlpha(alpha);
        secGO.ChgAlpha(alpha);
        hourGO2.ChgAlpha(alpha);
        minGO2.ChgAlpha(alpha);
        secGO2.ChgAlpha(alpha);
        markColonOne.ChgAlpha(alpha);
        markColonTwo.ChgAlpha(alpha);
    }

    public void ShowCountDown(bool v)
    {
        // Toggles the backgrounds, digits and colons, while the text objects stay as they are.
        bg.gameObject.SetActive(v);
        tfBg.gameObject.SetActive(v);
        tfWater.gameObject.SetActive(v);
        hourGO.gameObject.SetActive(v);
        minGO.gameObject.SetActive(v);
        secGO.gameObject.SetActive(v);
        hourGO2.gameObject.SetActive(v);
        minGO2.gameObject.SetActive(v);
        secGO2.gameObject.SetActive(v);
        markColonOne.gameObject.SetActive(v);
        markColonTwo.gameObject.SetActive(v);
    }

    public void MoveStageText()
    {
        // The stage text has two fixed local positions: this raised one and (40, 11, 0), which
        // ResetStageText restores.
        stage.transform.localPosition = new Vector3(0, 15, 0);
    }

    public void ResetStageText()
    {
        stage.transform.localPosition = new Vector3(40, 11, 0); ;
    }

    public void SetQuickHavestBone(int bone)
    {
        if (txtQuickHarvest != null)
        {
            txtQuickHarvest.text = bone.ToString();
        }
    }
}

/*
 * Shows a floating health bar for an agent. ChangeHealth marks the bar active for a few seconds
 * after a health change. UpdateAgentHealthBar decides visibility by switching the canvas group
 * alpha between 0 and 1. LateUpdateAgentHealthBar keeps the bar above the sprite and counts down
 * the active time. While the bar is hidden, the rescale waits on changeHealthWhenVisible until the
 * bar shows again.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgentHealthBar : MonoBehaviour 
{
	public GameController gc;
	public Transform tr;
	public PlayfieldObject playfieldObject;
	public Agent agent;
	public CanvasGroup canvasGroup;
	public Canvas canvas;
	
	public GameObject healthBarDynamic;
	public GameObject healthBarStatic;
	public Transform dTr;
	public bool isActive;
	public float curPosY;
	public float curScale;
	public RectTransform rectTransform;
	public float activeTime;
	public float defaultActiveTime;
	public bool hasSetParent;
	public bool changeHealthWhenVisible;

	private void Awake()
	{
		gc=GameController.gameController;
		this.tr=this.transform;
		this.healthBarStatic=this.transform.Find("HealthBarStatic").gameObject;
		this.healthBarDynamic=this.transform.Find("HealthBarDynamic").gameObject;
		this.dTr=healthBarDynamic.transform;
		this.canvasGroup=GetComponent<CanvasGroup>();
		this.canvas=GetComponent<Canvas>();
		rectTransform=GetComponent<RectTransform>();
		// activeTime is reset to these 5 seconds on each qualifying health change.
		defaultActiveTime=5f;
		curScale=0.72f;
	}

	public void SetupStuff()
	{
		activeTime = 0f;
		this.isActive=false;
		this.dTr.localScale=Vector3.one;
		this.canvasGroup.alpha=0f;
		if(this.agent.npcFromPreviousLevel>0 || (this.agent.formerPossessor != null))
		{
			this.ChangeHealth();
		}
	}

	public void ChangeHealth()
	{
		this.ChangeHealth(false);
	}

	public void ChangeHealth(bool otherMultPlayer)
	{
		this.ChangeHealth(otherMultPlayer, true);
	}

	public void ChangeHealth(bool otherMultPlayer, bool setActiveTime)
	{
		// Player agents are skipped unless the caller passes otherMultPlayer.
		if (!otherMultPlayer && agent.isPlayer != 0) {
			return;
		}
		if (!this.agent.dead && !this.agent.ghost && !agent.objectAgent && !agent.hologram) {
			if (!this.agent.invisible && !agent.rogueVisionInvisible) {
				// A cantShowHealthBar above zero blocks activation only when setActiveTime is
				// true. Activation also waits until more than 1 second after load.
				if(agent.cantShowHealthBar<=0f || !setActiveTime)
				{
					if (gc.timeSinceLoad > 1f) {
						this.isActive = true;
						agent.agentHealthBarIsActive = true;
						if (setActiveTime) {
							this.activeTime = this.defaultActiveTime;
						}
					}
				}
			}
			if (this.canvasGroup.alpha == 1f) {
				this.ChangeHealthBar ();
			} else {
				this.changeHealthWhenVisible = true;
			}
		}
	}

	public void ChangeHealthBar()
	{
		// Health above max gives a full bar. For example, 30 of 100 gives an x scale of 0.3.
		float amount=Mathf.Clamp(agent.health/agent.healthMax, 0f, 1000f);
		if(amount>1f)
		{
			amount=1f;
		}
		if(amount==0f)
		{
			amount=1f;
		}
		this.dTr.localScale=new Vector3(amount, dTr.localScale.y, dTr.localScale.z);

		this.changeHealthWhenVisible = false;
	}

	public void UpdateAgentHealthBar()
	{
		if (!agent.objectAgent && !agent.hologram) {
			if (this.gc.serverPlayer || !this.gc.clientControlling) {
				// The checks run in priority order: a hide condition wins, then object info,
				// cursor text, a running timer or a Battle/Flee goal, and last a damaged agent
				// whose highlight is Normal.
				if ((!agent.brain.active && !agent.showingObjectInfo) || agent.dead || agent.ghost || !agent.onCamera || ((agent.invisible || agent.rogueVisionInvisible) && agent.isPlayer == 0)) {
					isActive = false;
				}
				else if(agent.showingObjectInfo)
				{
					this.isActive=true;
				}
				else if(agent.showingCursorText)
				{
					this.isActive=true;
				}
				else if(activeTime>0f || agent.mostRecentGoal=="Battle" || agent.mostRecentGoal=="Flee")
				{
					this.isActive=true;
				}
				else if(agent.objectSprite.curHighlight[0]=="Normal" && agent.health!=agent.healthMax)
				{
					this.isActive=true;
				}
				else if(agent.objectSprite.curHighlight[1]=="Normal" && agent.health!=agent.healthMax)
				{
					this.isActive=true;
				}
				else{
					this.isActive=false;
				}
				if(this.isActive && this.canvasGroup.alpha==0f)
				{
					this.canvasGroup.alpha=1f;
				}
				else if(!this.isActive && this.canvasGroup.alpha==1f)
				{
					this.canvasGroup.alpha=0f;
				}
				if(this.canvasGroup.alpha==1f && this.changeHealthWhenVisible)
				{
					this.ChangeHealthBar();
				}
				agent.agentHealthBarIsActive=isActive;
			}
		}
	}

	public void DestroyMe()
	{
		if(this.agent!=null)
		{
			// The agent's reference is cleared before the object is recycled, so the agent no
			// longer points at it.
			this.agent.agentHealthBar=null;
		}
		gameObject.Recycle();
	}

	public void LateUpdateAgentHealthBar()
	{
		if(this.playfieldObject==null)
		{
			return;
		}
		if (this.agent.onCamera) {
			// The term (scaleX/1.6 - 0.625) is 0 at scale 1 and 0.375 at scale 1.6. Sprites wider
			// than 1 use the sprite's x and the agent's y plus 0.9; others use the agent's x and
			// the sprite's y plus 0.56.
			if (this.playfieldObject.objectSprite.tr.localScale.x > 1f) {
				tr.position = new Vector3 (playfieldObject.objectSprite.tr.position.x, playfieldObject.tr.position.y + .9f + ((playfieldObject.objectSprite.tr.localScale.x/1.6f)-.625f) + curPosY, -8f);
			} else {
				tr.position = new Vector3 (playfieldObject.tr.position.x, playfieldObject.objectSprite.tr.position.y + .56f + curPosY + ((playfieldObject.objectSprite.tr.localScale.x/1.6f)-.625f), -8f);
			}
		}
		if (tr.localScale.x != curScale) {
			tr.localScale=new Vector3(curScale, curScale, curScale);
		}
		if(activeTime>0f)
		{
			activeTime-=Time.deltaTime;
		}
	}
}

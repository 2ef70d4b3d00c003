/*
 * Shows a popup icon above a playfield object to signal a special ability. Awake caches the
 * ability sprites into static fields and hides the child Image and the Animator. ShowIndicator
 * picks a sprite and tint and plays the popup animation. LateUpdate keeps the icon above its
 * target while it is shown, and Revert hides it and clears the target.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialAbilityIndicator : MonoBehaviour
{
	private GameController gc;
	private GameResources gr;
	public PlayfieldObject playfieldObject;
	public tk2dSprite spr;
	public SpriteRenderer spriteRenderer;
	public MeshRenderer meshRenderer;
	public Image image;
	public Transform tr;
	public Canvas canvas;
	public Animator animator;

	/// <summary>
	/// These are static, so all indicators share one set; every Awake reloads them from itemDic,
	/// which must hold all nine keys.
	/// </summary>
	public static Sprite chloroformSpr;
	public static Sprite arrestSpr;
	public static Sprite biteSpr;
	public static Sprite cannibalizeSpr;
	public static Sprite tossSpr;
	public static Sprite possessSpr;
	public static Sprite stealSpr;
	public static Sprite enslaveSpr;
	public static Sprite waterCannonSpr;

	void Awake()
	{
		gc = GameController.gameController;
		gr = gc.gameResources;
		chloroformSpr = gr.itemDic["ChloroformHankie"];
		arrestSpr = gr.itemDic["Handcuffs"];
		biteSpr = gr.itemDic["Bite"];
		cannibalizeSpr = gr.itemDic["Cannibalize"];
		tossSpr = gr.itemDic["Toss"];
		possessSpr = gr.itemDic["Possess"];
		stealSpr = gr.itemDic["StealingGlove"];
		enslaveSpr = gr.itemDic["Enslave"];
		waterCannonSpr = gr.itemDic["WaterCannon"];

		animator = GetComponent<Animator>();

		tr = transform;

		image = transform.GetChild(0).GetComponent<Image>();

		image.enabled = false;
		animator.enabled = false;
	}

	public void ShowIndicator(PlayfieldObject myObject, string specialAbilityType)
	{
		ShowIndicator(myObject, specialAbilityType, string.Empty);
	}

	public void ShowIndicator(PlayfieldObject myObject, string specialAbilityType, string extraInfo)
	{
		// The sprite is set and the animation restarted only when the target changes or the icon
		// is hidden, so repeated calls for the same visible target leave the popup running. An
		// unknown ability type keeps the previous sprite.
		if (playfieldObject != myObject || image.enabled == false)
		{
			switch (specialAbilityType)
			{
				case ("Chloroform"):
					image.sprite = chloroformSpr;
					break;

				case ("Handcuffs"):
					image.sprite = arrestSpr;
					break;

				case ("Bite"):
					image.sprite = biteSpr;
					break;

				case ("Cannibalize"):
					image.sprite = cannibalizeSpr;
					break;

				case ("Toss"):
					image.sprite = tossSpr;
					break;

				case ("Possess"):
					image.sprite = possessSpr;
					break;

				case ("Steal"):
					image.sprite = stealSpr;
					break;

				case ("Enslave"):
					image.sprite = enslaveSpr;
					break;

				case ("WaterCannon"):
					image.sprite = waterCannonSpr;
					break;

				default:
					break;
			}

			// Innocent tints the icon red; Guilty and any other value, including the default
			// passed by the shorter overload, reset it to white.
			switch (extraInfo)
			{
				case ("Innocent"):
					image.color = new Color32(255, 128, 128, 255);
					break;

				case ("Guilty"):
					image.color = Color.white;
					break;

				default:
					image.color = Color.white;
					break;
			}

			image.enabled = true;
			playfieldObject = myObject;
			animator.enabled = true;
			animator.Play("SpecialAbilityPopup", 0, 0);
		}
	}

	public void Revert()
	{
		image.enabled = false;
		animator.enabled = false;
		playfieldObject = null;
	}

	void LateUpdate()
	{
		// The target is read every frame while the image is enabled, so Revert must run before the
		// target is cleared or destroyed.
		if (image.enabled == true)
		{
			// Agents get the icon 0.8 units times their sprite's x scale above them, e.g. scale
			// 1.5 gives 1.2; other objects use a fixed 0.64.
			if (playfieldObject.playfieldObjectType == "Agent")
			{
				Agent localAgent = (Agent)playfieldObject;
				tr.position = new Vector3(playfieldObject.tr.position.x, playfieldObject.tr.position.y + (0.8f * localAgent.agentSpriteTransform.localScale.x), playfieldObject.tr.position.z);
			}
			else
			{
				tr.position = new Vector3(playfieldObject.tr.position.x, playfieldObject.tr.position.y + 0.64f, playfieldObject.tr.position.z);
			}
		}
	}
}

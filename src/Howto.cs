/*
 * Runs a timed, self-playing tutorial, and only when the saved "reload" preference is 2; otherwise
 * Start returns early and Update does nothing. Start sets the labels, the starting forces and the
 * intro tween. Update then advances a timeline keyed to the seconds elapsed: a crouch from 3 to 6
 * s, a jump between 6 and 8 s, a spin after 10 s, a fixed landing pose after 13 s, and a final
 * hint with the replay button after 15 s. The field howtoState is shared by these branches, so
 * each one-shot step fires once and in order.
 */
using System;

[Serializable]
public class Howto : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject leftShoulder;

	public UnityEngine.GameObject rightShoulder;

	/// <summary>
	/// Size of the single upward impulse applied at the jump.
	/// </summary>
	private float upForce;

	/// <summary>
	/// Starts at 0.01 and grows only while crouching. It is reused as a per-frame forward impulse
	/// once howtoState is 2.
	/// </summary>
	private float forwardForce;

	private bool rotateStart;

	/// <summary>
	/// Grows by 0.25 per frame during the spin and doubles as the per-frame spin step. After 18
	/// frames it is exactly 4.5, because 0.25 is exact in binary, so the equality test that ends
	/// the spin can succeed.
	/// </summary>
	private float rotateForce;

	public UILabel sLabel;

	public UnityEngine.Transform playerChest;

	public UnityEngine.Transform playerHead;

	public UnityEngine.Transform playerLeftFoot;

	public UnityEngine.Transform playerLeftKnee;

	public UnityEngine.Transform playerRightFoot;

	public UnityEngine.Transform playerRightKnee;

	public UnityEngine.Transform rootJoint;

	public UnityEngine.GameObject bearObj;

	private UnityEngine.Vector3 lastPoint;

	public UnityEngine.GameObject frontflip;

	public UnityEngine.GameObject backflip;

	/// <summary>
	/// Seconds since Start, counted only while state is true.
	/// </summary>
	private float time;

	/// <summary>
	/// True only when Start found reload == 2. It gates all of Update.
	/// </summary>
	private bool state;

	public UnityEngine.GameObject howtoScriptObj;

	public UnityEngine.GameObject howtoLabelObj;

	private UILabel howtoScript;

	/// <summary>
	/// 0 before the jump, 1 after the jump impulse, 2 once the spin has finished.
	/// </summary>
	private int howtoState;

	public UnityEngine.GameObject howtoButton;

	public UILabel howtoButtonLabel;

	public UnityEngine.GameObject fontMin;

	public virtual void Start()
	{
		this.state = false;
		// The early return leaves howtoScript and the other setup unassigned, which is harmless
		// only because state stays false.
		if (UnityEngine.PlayerPrefs.GetInt("reload", 0) == 2) {
			this.state = true;
		} else {
			return;
		}
		this.howtoButton.SetActive(false);
		this.howtoState = 0;
		this.howtoScriptObj.SetActive(true);
		this.howtoScript = (UILabel)this.howtoLabelObj.GetComponent(typeof(UILabel));
		this.upForce = 0.12f;
		this.forwardForce = 0.01f;
		this.rotateStart = false;
		this.rotateForce = 0;
		// Animates frontflip from triple scale down to its own scale over 2 seconds.
		iTween.ScaleFrom(this.frontflip, iTween.Hash(
			"y",
			3,
			"x",
			3,
			"time",
			2f
		));
		this.frontflip.SetActive(true);
		this.backflip.SetActive(false);
		this.lastPoint = this.rootJoint.TransformDirection(new UnityEngine.Vector3(-1, 0, 0));
		this.time = 0;
		if (UnityEngine.Application.systemLanguage.ToString() == "Japanese") {
			this.howtoButtonLabel.text = "もう一度";
			this.howtoScript.text = "画面上をタッチします";
			this.sLabel.text = "遊び方";
		} else {
			// Non-Japanese text swaps to the font held on fontMin and enlarges the label to 23.
			this.howtoScript.font = (UIFont)this.fontMin.GetComponent(typeof(UIFont));
			this.howtoLabelObj.transform.localScale = new UnityEngine.Vector3(23, 23, 1);
			this.howtoButtonLabel.text = "Replay";
			this.howtoScript.text = "Touch the screen.";
			this.sLabel.text = "Howto play";
		}
	}

	public virtual void Update()
	{
		if (this.state) {
			this.time += UnityEngine.Time.deltaTime;
			// Above 0.53 local height, the player is pushed forward every frame in state 2; in any
			// other state it is put to sleep.
			if (this.transform.localPosition.y > 0.53f) {
				if (this.howtoState == 2) {
					this.rigidbody.WakeUp();
					this.rigidbody.AddForce(this.transform.forward * this.forwardForce, UnityEngine.ForceMode.Impulse);
				} else {
					this.rigidbody.Sleep();
				}
			}
			// The else branch is the crouch phase, strictly between 3 and 6 seconds. Before 3 s,
			// and between 8 and 10 s, none of the inner branches fire.
			if (this.time <= 3f || this.time >= 6f) {
				// Fires once, because howtoState moves to 1 right away.
				if (this.time > 6f && this.time < 8f && this.howtoState == 0) {
					this.howtoState = 1;
					if (UnityEngine.Application.systemLanguage.ToString() == "Japanese") {
						this.howtoScript.text = "指を離してジャンプ";
					} else {
						this.howtoScript.text = "Release your fingers to jump.";
					}
					this.rigidbody.WakeUp();
					// Crouching adds at most 3 × 0.004 = 0.012 to the starting 0.01, so the force
					// reaching here is about 0.022 at most.
					if (this.forwardForce > 0.06f) {
						this.forwardForce = 0.06f;
					}
					this.rigidbody.AddForce(this.transform.up * this.upForce, UnityEngine.ForceMode.Impulse);
					this.rigidbody.AddForce(this.transform.forward * this.forwardForce, UnityEngine.ForceMode.Impulse);
				} else {
					// Runs each frame after 10 s until rotateForce reaches 4.5, so the spin lasts
					// a frame count rather than a time span.
					if (this.time > 10f && this.rotateForce < 4.5f && this.howtoState == 1) {
						if (UnityEngine.Application.systemLanguage.ToString() == "Japanese") {
							this.howtoScript.text = "ジャンプしてから\nタッチすると回転します";
						} else {
							this.howtoScript.text = "Touch the screen\nafter you jump to spin around!";
						}
						// The limbs stop turning once the chest's z angle lands in the 350–352
						// window. Until then, each limb turns at a fixed rate in degrees per
						// second.
						if (this.playerChest.localEulerAngles.z > 350 && this.playerChest.localEulerAngles.z < 352) {
						} else {
							this.playerChest.Rotate(0, 0, -50 * UnityEngine.Time.deltaTime);
							this.playerHead.Rotate(0, 0, -250 * UnityEngine.Time.deltaTime);
							this.playerLeftFoot.Rotate(0, 0, -350 * UnityEngine.Time.deltaTime);
							this.playerLeftKnee.Rotate(0, 0, 350 * UnityEngine.Time.deltaTime);
							this.playerRightFoot.Rotate(0, 0, -350 * UnityEngine.Time.deltaTime);
							this.playerRightKnee.Rotate(0, 0, 350 * UnityEngine.Time.deltaTime);
							this.leftShoulder.transform.Rotate(500 * UnityEngine.Time.deltaTime, 0, 0);
							this.rightShoulder.transform.Rotate(500 * UnityEngine.Time.deltaTime, 0, 0);
						}
						this.rotateForce += 0.25f;
						// The root turns by rotateForce × 1.5 each frame. Over the 18 frames this
						// is 0.375 × (1 + 2 + … + 18) = 64.125 degrees in total.
						this.rootJoint.Rotate(new UnityEngine.Vector3(0, 0, -1), this.rotateForce * 1.5f);
					} else {
						// Needs rotateForce to be exactly 4.5, which the 0.25 steps guarantee.
						if (this.time > 13f && this.rotateForce == 4.5f && this.howtoState == 1) {
							this.howtoState = 2;
							if (UnityEngine.Application.systemLanguage.ToString() == "Japanese") {
								this.howtoScript.text = "指を離してお腹から着地！";
							} else {
								this.howtoScript.text = "Release your fingers to land\non your stomach.";
							}
							// Clears the spin and snaps every joint to a fixed landing pose.
							this.rotateForce = 0;
							var chestAngles = this.playerChest.localEulerAngles;
							chestAngles.z = 6.865494f;
							this.playerChest.localEulerAngles = chestAngles;
							var headAngles = this.playerHead.localEulerAngles;
							headAngles.z = 0;
							this.playerHead.localEulerAngles = headAngles;
							var leftFootAngles = this.playerLeftFoot.localEulerAngles;
							leftFootAngles.z = 85.66769f;
							this.playerLeftFoot.localEulerAngles = leftFootAngles;
							var leftKneeAngles = this.playerLeftKnee.localEulerAngles;
							leftKneeAngles.z = 0;
							this.playerLeftKnee.localEulerAngles = leftKneeAngles;
							var rightFootAngles = this.playerRightFoot.localEulerAngles;
							rightFootAngles.z = 265.6677f;
							this.playerRightFoot.localEulerAngles = rightFootAngles;
							var rightKneeAngles = this.playerRightKnee.localEulerAngles;
							rightKneeAngles.z = 29.7713f;
							this.playerRightKnee.localEulerAngles = rightKneeAngles;
							var leftShoulderAngles = this.leftShoulder.transform.localEulerAngles;
							leftShoulderAngles.x = 180;
							this.leftShoulder.transform.localEulerAngles = leftShoulderAngles;
							var rightShoulderAngles = this.rightShoulder.transform.localEulerAngles;
							rightShoulderAngles.x = 200;
							this.rightShoulder.transform.localEulerAngles = rightShoulderAngles;
						} else {
							// From 15 s on, this runs every frame, since the earlier branches no
							// longer match in state 2.
							if (this.time > 15f) {
								if (UnityEngine.Application.systemLanguage.ToString() == "Japanese") {
									this.howtoScript.text = "お腹以外で着地すると\n失敗です";
								} else {
									this.howtoScript.text = "Landing anywhere but on your stomach\nwill result in disqualification.";
								}
								this.howtoButton.SetActive(true);
							}
						}
					}
				}
			} else {
				// Crouch phase: shows the distance hint and shrinks both flip prompts.
				if (UnityEngine.Application.systemLanguage.ToString() == "Japanese") {
					this.howtoScript.text = "画面をタッチしてる時間で\n飛距離が変わります";
				} else {
					this.howtoScript.text = "The distance jumped changes\ndepending on the length of time\ntouching the screen.";
				}
				// This is called on every frame of the phase, so the half-second shrink is
				// restarted repeatedly.
				iTween.ScaleTo(this.backflip, iTween.Hash(
					"y",
					0,
					"x",
					0,
					"time",
					0.5f
				));
				iTween.ScaleTo(this.frontflip, iTween.Hash(
					"y",
					0,
					"x",
					0,
					"time",
					0.5f
				));
				this.rigidbody.Sleep();
				// Crouching stops once the body's x tilt reaches 10 degrees, and forwardForce
				// grows only while it is still bending.
				if (this.transform.localEulerAngles.x >= 10) {
				} else {
					this.forwardForce += UnityEngine.Time.deltaTime * 0.004f;
					this.transform.Rotate(UnityEngine.Vector3.right, 10 * UnityEngine.Time.deltaTime);
					this.leftShoulder.transform.Rotate(UnityEngine.Vector3.right, 20 * UnityEngine.Time.deltaTime);
					this.rightShoulder.transform.Rotate(UnityEngine.Vector3.right, 20 * UnityEngine.Time.deltaTime);
					this.playerLeftFoot.Rotate(0, 0, -40 * UnityEngine.Time.deltaTime);
					this.playerLeftKnee.Rotate(0, 0, 40 * UnityEngine.Time.deltaTime);
					this.playerRightFoot.Rotate(0, 0, -40 * UnityEngine.Time.deltaTime);
					this.playerRightKnee.Rotate(0, 0, 40 * UnityEngine.Time.deltaTime);
					// Lowers the body slightly, scaled by frame time, as it crouches.
					this.transform.Translate(new UnityEngine.Vector3(0, -0.005f * UnityEngine.Time.deltaTime, 0));
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}

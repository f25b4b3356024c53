/*
 * Drives the diver from a touch. Holding before the jump crouches and builds forward force, and
 * releasing launches. Holding again in the air spins the root joint and counts the turns. Start
 * runs only when the stored "reload" value is 1; otherwise state stays false, and Update and
 * collisions do nothing. Hitting something sets the static basehit and coll flags, which end input
 * and swap in a ragdoll. A "Field" hit costs a life, shown by the bear objects and saved in
 * PlayerPrefs, and then either reloads through Pool or shows the fail panel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Charactor : MonoBehaviour
{
	public GameObject mesh;
	public GameObject ragdoll;
	public GameObject leftShoulder;
	public GameObject rightShoulder;
	GameObject clone;
	[System.NonSerialized]
	public static bool basehit;
	[System.NonSerialized]
	public static bool coll;
	
	bool jump;
	
	float upForce;
	float forwardForce;
	bool rotateStart;
	float rotateForce;
	public GameObject scorePanel;
	public UILabel scoreLabel;
	public UILabel sLabel;
	public AudioClip scoreClip;
	public AudioClip lifeClip;
	public Transform playerChest;
	public Transform playerHead;
	public Transform playerLeftFoot;
	public Transform playerLeftKnee;
	public Transform playerRightFoot;
	public Transform playerRightKnee;
	
	[System.NonSerialized]
	public static bool touchRelease;
	
	int level;
	public Transform rootJoint;
	
	public GameObject[] bear;
	public GameObject bearObj;
	int life;
	
	
	/// <summary>
	/// Reference axis of rootJoint, projected onto the XY plane, from the previous frame; it is
	/// used to measure each frame's turn.
	/// </summary>
	Vector3 lastPoint;
	float totalRotation = 0;
	
	
	[System.NonSerialized]
	public static int rotationCount;
	public GameObject frontflip;
	public GameObject backflip;
	[System.NonSerialized]
	public static int rotationState;
	
	public UILabel buttonLabel;
	
	bool state;
	
	public GameObject howtoScriptObj;
	
	public Charactor()
	{
	}
	
	public virtual void Start()
	{
		state = false;
		
		if (PlayerPrefs.GetInt("reload", 0) == 1)
		{
			state = true;
		}
		else
		{
			return;
		}
		
		howtoScriptObj.SetActive(false);
		
		basehit = false;
		coll = false;
		jump = false;
		
		upForce = 0.12f;
		forwardForce = 0.01f;
		
		rotateStart = false;
		rotateForce = 0;
		
		clone = null;
		
		touchRelease = false;
		
		rotationCount = 0;
		
		life = PlayerPrefs.GetInt("Life", 0);
		
		// A stored 0 means no saved lives, which includes the 0 saved after a final fall, so play
		// starts with three and the bears are left untouched.
		if (life == 0)
			life = 3;
		else
		{
			for (int i = 0; i < 3; i++)
			{
				bear[i].SetActive(false);
			}
			
			for (int i = 0; i < life; i++)
			{
				bear[i].SetActive(true);
			}
		}
		
		level = PlayerPrefs.GetInt("Level", 0);
		// Levels below 3 spin about -Z and track the -X axis; later levels spin about +Z and track
		// +X.
		if (level < 3)
		{
			rotationState = 0;
			lastPoint = rootJoint.TransformDirection(new Vector3(-1, 0, 0));
		}
		else
		{
			rotationState = 1;
			lastPoint = rootJoint.TransformDirection(new Vector3(1, 0, 0));
		}
		lastPoint.z = 0;
	}
	
	float touchY;
	float rotationTimer;

	public virtual void Update()
	{

		if (!state) return;
		
		// Input stops once the body has hit something, and it waits until Pool.ready and
		// MenuController.startFlag are both true.
		if (basehit || coll || !Pool.ready || !MenuController.startFlag) return;
		
		if (!jump)
		{
			// Touches count only between 100 and 800 pixels from the bottom of the screen. Holding
			// one before the jump crouches the body.
			if (Input.GetMouseButton(0) && Input.touchCount > 0 && Input.GetTouch(0).position.y < 800 && Input.GetTouch(0).position.y > 100)
			{
				touchY = Input.GetTouch(0).position.y;
				
				iTween.ScaleTo(backflip, iTween.Hash("y", 0, "x", 0, "time", 0.5F));
				iTween.ScaleTo(frontflip, iTween.Hash("y", 0,"x", 0,"time", 0.5F));
				
				rigidbody.Sleep();
				
				// Crouching stops once the body tilts past 25 degrees about X. Until then,
				// forwardForce grows by 0.001 per second held.
				if (this.transform.localEulerAngles.x < 25)
				{
					forwardForce += Time.deltaTime * 0.001f;
					this.transform.Rotate(Vector3.right, 10 * Time.deltaTime);
					leftShoulder.transform.Rotate(Vector3.right, 20 * Time.deltaTime);
					rightShoulder.transform.Rotate(Vector3.right, 20 * Time.deltaTime);
					
					playerLeftFoot.Rotate(0, 0, -40 * Time.deltaTime);
					playerLeftKnee.Rotate(0, 0, 40 * Time.deltaTime);
					playerRightFoot.Rotate(0, 0, -40 * Time.deltaTime);
					playerRightKnee.Rotate(0, 0, 40 * Time.deltaTime);
					this.transform.Translate(new Vector3(0, -0.005f * Time.deltaTime, 0));
				}
			}
			else if (Input.GetMouseButtonUp(0) && touchY < 800 && touchY >100)
			{
				rigidbody.WakeUp();

				// The forward impulse is capped at 0.06, and the upward impulse stays at the 0.12
				// set in Start.
				if (forwardForce > 0.06f)
					forwardForce = 0.06f;
				
				jump = true;

				rigidbody.AddForce(this.transform.up * upForce, ForceMode.Impulse);
				rigidbody.AddForce(this.transform.forward * forwardForce, ForceMode.Impulse);
			}
		}
		
		if (jump && Input.touchCount > 0
			&& Input.GetTouch(0).phase != TouchPhase.Ended
			&& Input.GetTouch(0).phase != TouchPhase.Canceled
			&& Input.GetTouch(0).position.y < 800
			&& Input.GetTouch(0).position.y > 100)
		{
			touchY = Input.GetTouch(0).position.y;
			
			touchRelease = false;
			rotationTimer += Time.deltaTime;
			
			// The limbs tuck only during the first 0.2 seconds of a hold; rotationTimer is cleared
			// on release.
			if (rotationTimer < 0.2f)
			{
				playerChest.Rotate(0, 0, -100 * Time.deltaTime);
				playerHead.Rotate(0, 0, -500 * Time.deltaTime);
				playerLeftFoot.Rotate(0, 0, -700 * Time.deltaTime);
				playerLeftKnee.Rotate(0, 0, 700 * Time.deltaTime);
				playerRightFoot.Rotate(0, 0, -700 * Time.deltaTime);							
				playerRightKnee.Rotate(0, 0, 700 * Time.deltaTime);
				
				leftShoulder.transform.Rotate(1000 * Time.deltaTime, 0, 0);
				rightShoulder.transform.Rotate(1000 * Time.deltaTime, 0, 0);
			}
			
			rotateStart = true;					
			
			// rotateForce grows by 0.25 every frame held, so the spin rate of rotateForce*100
			// degrees per second reaches 100 after four frames.
			rotateForce += 0.25f;
			
			if (level < 3)
				rootJoint.Rotate(new Vector3(0, 0, -1), rotateForce * 100 * Time.deltaTime);
			else
				rootJoint.Rotate(new Vector3(0, 0, 1), rotateForce * 100 * Time.deltaTime);

			Vector3 newVector = Vector3.zero;

			if (level < 3)
				newVector = rootJoint.TransformDirection(new Vector3(-1, 0, 0));
			else
				newVector = rootJoint.TransformDirection(new Vector3(1, 0, 0));

			newVector.z = 0;
			
			// Vector3.Angle is unsigned, so the Z sign of the cross product gives the direction;
			// totalRotation therefore sums signed per-frame turns.
			float angle = Vector3.Angle(lastPoint, newVector);
			
			if (Vector3.Cross(lastPoint, newVector).z < 0)
				angle *= -1;
			
			totalRotation += angle;

			lastPoint = newVector;

			
			// Positive totals round up: 30 or 360 degrees count 1, and 370 counts 2. Negative
			// totals count one less: -30 counts 0, and -400 counts 1.
			if (totalRotation >= 0)
				rotationCount = (int)Mathf.Ceil(totalRotation / 360);
			else
				rotationCount = (int)(Mathf.Ceil(-totalRotation / 360) - 1);
		}
		else if (Input.GetMouseButtonUp(0) && touchY < 800 && touchY >100)
		{
			rotationTimer = 0;
			rotateForce = 0;
			touchRelease = true;
			
			// Releasing in the air snaps each joint back to fixed local angles.
			Vector3 chestAngles = playerChest.localEulerAngles;
			chestAngles.z = 6.865494f;
			playerChest.localEulerAngles = chestAngles;
			Vector3 headAngles = playerHead.localEulerAngles;
			headAngles.z = 0;
			playerHead.localEulerAngles = headAngles;
			Vector3 leftFootAngles = playerLeftFoot.localEulerAngles;
			leftFootAngles.z = 85.66769f;
			playerLeftFoot.localEulerAngles = leftFootAngles;
			Vector3 leftKneeAngles = playerLeftKnee.localEulerAngles;
			leftKneeAngles.z = 0;
			playerLeftKnee.localEulerAngles = leftKneeAngles;
			Vector3 rightFootAngles = playerRightFoot.localEulerAngles;
			rightFootAngles.z = 265.6677f;
			playerRightFoot.localEulerAngles = rightFootAngles;
			Vector3 rightKneeAngles = playerRightKnee.localEulerAngles;
			rightKneeAngles.z = 29.7713f;
			playerRightKnee.localEulerAngles = rightKneeAngles;
			Vector3 leftShoulderAngles = leftShoulder.transform.localEulerAngles;
			leftShoulderAngles.x = 180;
			leftShoulder.transform.localEulerAngles = leftShoulderAngles;
			Vector3 rightShoulderAngles = rightShoulder.transform.localEulerAngles;
			rightShoulderAngles.x = 200;
			rightShoulder.transform.localEulerAngles = rightShoulderAngles;
		}
		
		// After release, the body keeps turning 0.5 degrees per frame in the level's direction.
		if (rotateStart && touchRelease == true)
		{
			if (level < 3)
				rootJoint.Rotate(new Vector3(0, 0, -1), 0.5f);
			else
				rootJoint.Rotate(new Vector3(0, 0, 1), 0.5f);
		}
		
	}
	
	/// <summary>
	/// Runs as a coroutine. A hit with anything not tagged Base or Pool hides the mesh and spawns a
	/// ragdoll whose Ragjoint-tagged object copies rootJoint's pose.
	/// </summary>
	public virtual System.Collections.IEnumerator OnCollisionEnter(Collision collision)
	{
		if (basehit || coll || !state) yield break;
		
		if (!coll && collision.transform.tag != "Base" && collision.transform.tag!="Pool")
		{
			mesh.SetActive(false);
			coll = true;
			
			clone = (GameObject) Instantiate(ragdoll, this.transform.position, this.transform.rotation);
			
			GameObject cloneRoot = GameObject.FindWithTag("Ragjoint");
			cloneRoot.transform.position = rootJoint.position;
			cloneRoot.transform.rotation = rootJoint.rotation;
		}
		
		// Only a Field hit costs a life and reaches the steps below.
		if (collision.transform.tag == "Field")
		{
			basehit = true;
			this.audio.Play();
			life--;
			
			// The remaining bears stay shown; the bear at index life, the one just lost, is
			// animated out below.
			if (life > 0)
			{
				for (int i = 0; i < life; i++)
				{
					bear[i].SetActive(true);
				}
			}
			else
			{
				// On the last life, the level and score are reset before the fail panel slides in.
				PlayerPrefs.SetInt("Level", 0);
				PlayerPrefs.SetInt("Score", 0);
				
				yield return new WaitForSeconds(.3f);
				
				if (Application.systemLanguage.ToString() == "Japanese")
				{
					// FailCount goes from 0 to 2, then from 2 to 1, then from 1 to 3 while calling
					// Binding.showSplash, then from 3 to 2. The splash therefore appears on the
					// third failure under a Japanese system language and on every third failure
					// after that.
					int failCount = PlayerPrefs.GetInt("FailCount");
					
					if (PlayerPrefs.GetInt("FailCount") == 0)
						PlayerPrefs.SetInt("FailCount", 2);
					else if (failCount ==1)
					{
						PlayerPrefs.SetInt("FailCount", 3);
						Binding.showSplash();
					}
					else
					{
						failCount -=1;
						PlayerPrefs.SetInt("FailCount", failCount) ;
					}
					
					scoreLabel.text = "失敗";
					buttonLabel.text = "リトライ";
				}
				else
				{
					scoreLabel.text = "Fail";
					buttonLabel.text = "Replay";
				}
				scorePanel.SetActive(true);
				Hashtable hash = iTween.Hash("x", 0, "time", .5f);
				iTween.MoveTo(scorePanel,hash);
				this.audio.clip = scoreClip;
				this.audio.Play();
				sLabel.text = string.Empty;
			}
			
			yield return new WaitForSeconds(.3f);
			
			iTween.ScaleTo(bear[life], iTween.Hash("y", 100, "x", 100, "time", .5F));
			
			yield return new WaitForSeconds(.2f);
			
			this.audio.clip = lifeClip;
			this.audio.Play();
			iTween.ScaleTo(bear[life], iTween.Hash("y", 0, "x", 0, "time", 1F));
			
			// Saving 0 here makes the next Start begin with three lives.
			PlayerPrefs.SetInt("Life", life);
			PlayerPrefs.Save();
			
			// If lives remain, the next load starts after a half-second pause; otherwise the fail
			// panel stays.
			if (life > 0)
			{
				yield return new WaitForSeconds(.5f);
				
				Pool.NextLoad2();
			}
		}
	}
	
	public virtual void Main()
	{
	}
}

/*
 * Drives a physics-based runner character. FixedUpdate keeps the horizontal velocity at least
 * `speed` while alive, and Update starts jumps (only while touching something) and attacks.
 * Collision callbacks decide deaths: against another "Player", the other dies if this one's attack
 * clip is playing, otherwise this one dies. Against anything else, a mostly sideways or downward
 * contact kills it. A dead player falls out of the scene and reloads the level below y -5.
 */
using UnityEngine;

//Hauptskript für Player1 und Player2
//Abspielen von Animationsclips
//Velocity.x auf festgelegten Speed setzen (<speed, falls Speed-Propertie in Inspector kleiner ist als Maximalgeschwindigkeit des Players)
//Exception Handling falls PlayerModel keine attack-Animation hat
public class PlayerBehaviour : MonoBehaviour {
	
	public float speed;
	private bool alive;
	private bool onplatform;


	// Use this for initialization
	void Start () {
		alive = true;
		onplatform = false;
		animation["walk"].speed = 0.3f;
		animation["jump"].speed = 0.2f;
		animation["die"].speed = 0.1f;
		if (animation["attack"] != null){
			animation["attack"].speed = 0.2f;
		}
	}

	void OnCollisionStay(Collision collision) {
		GameObject collidedWith = collision.gameObject;
		if (collidedWith.tag == "Player") {
			if(animation.IsPlaying("attack")){
				collidedWith.animation.Play("die", PlayMode.StopAll);
				GameObject.Find("hit").audio.Play();
				collidedWith.collider.isTrigger = true;
				collidedWith.rigidbody.velocity = Vector3.zero;
				collidedWith.rigidbody.AddForce(Vector3.up*550);
				collidedWith.rigidbody.AddForce(Vector3.right*150);
			}
			else{
				triggerDying();
			}
		}
		else{
			foreach (ContactPoint contact in collision.contacts) {
				// A normal with y ≤ 0.25 points mostly sideways or down, e.g. a wall face with y =
				// 0, so only landing on a top surface is survived.
				if (contact.normal.y <= 0.25) {
					triggerDying();
					break;
				}
			}
		}
		// Set after any contact, even a fatal one; OnCollisionExit clears it, and the next stay
		// sets it again.
		onplatform = true;
	}
	
	void triggerDying() {
		animation.Play("die", PlayMode.StopAll);
		alive = false;
		GameObject.Find("hit").audio.Play();
		// As a trigger the body no longer rests on platforms, so after the upward push it falls
		// through them.
		this.collider.isTrigger = true;
		this.rigidbody.velocity = Vector3.zero;
		this.rigidbody.AddForce(Vector3.up*550);
		this.rigidbody.AddForce(Vector3.left*150);
	}
	
	void OnCollisionExit() {
		onplatform = false;
	}

	void FixedUpdate() {
		if(alive){
			Vector3 v = rigidbody.velocity;
			// Max only raises x: with speed 5, a current x of 3 becomes 5 while 7 is kept.
			rigidbody.velocity = new Vector3(Mathf.Max(speed, v.x), v.y, v.z);
		}
		// A live player that falls off dies first, and the same check then reloads the level once
		// the dead body is below -5.
		if(this.transform.position.y < -5) {
			if(alive) {
				triggerDying();
			}
			else {
				Application.LoadLevel(Application.loadedLevelName);
			}
		}
	}


	//Methoden für Jumping und Attack
	void Update () {
		if (Input.GetButtonDown("Jump") && onplatform) {
			rigidbody.AddForce(Vector3.up*400);
			GameObject.Find("jump").audio.Play();
			animation.Stop();
			animation.Play("jump", PlayMode.StopAll);	
			animation.PlayQueued("walk",QueueMode.CompleteOthers, PlayMode.StopAll);
		}
		// Models without an attack clip ignore Fire1.
		if(animation["attack"] != null) {
			if (Input.GetButtonDown("Fire1") && alive && !animation.IsPlaying("attack")) {
				animation.Stop();
				animation.Play("attack", PlayMode.StopAll);
				animation.PlayQueued("walk",QueueMode.CompleteOthers, PlayMode.StopAll);
			}
		}
	}
}

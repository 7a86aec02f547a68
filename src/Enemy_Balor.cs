/*
 * Boss that queues named animations. Each attack, move and death call first turns its lights off
 * and clears isShadow, which makes it vulnerable. While isShadow is true, hits through HPSub deal
 * no damage and spawn no hit effect, but sounds still play.
 */
using UnityEngine;

public class Enemy_Balor : MonoBehaviour {
	public int HP;
	public GameObject Lights;
	public Animation _animation;
	public Transform HitPoint;
	public GameObject Cloud;
	public Transform Point;
	public AudioSource Audio_Damege;
	public AudioSource Audio_Block;
	public GameObject Effect_Damege;

	public bool isShadow;
	private int se_count;

	// Use this for initialization
	void Start () {
		Switch_Shadow_Area( false );
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Attack_00 ( ) {
		Switch_Shadow_Area(true);
		_animation.PlayQueued("Enemy_Balor_Attack_00");
	}

	public void Move_00 ( ) {
		Switch_Shadow_Area(true);
		_animation.PlayQueued("Enemy_Balor_Move_00");
	}
	
	public void Move_01 ( ) {
		Switch_Shadow_Area(true);
		_animation.PlayQueued("Enemy_Balor_Move_01");
	}
	
	public void Move_02 ( ) {
		Switch_Shadow_Area(true);
		_animation.PlayQueued("Enemy_Balor_Move_02");
	}

	public void Move_03 ( ) {
		Switch_Shadow_Area(true);
		_animation.PlayQueued("Enemy_Balor_Move_03");
	}

	public void Die ( ) {
		Switch_Shadow_Area(true);
		_animation.PlayQueued("Enemy_Balor_Die");
	}
	
	public void Create_Cloud ( ) {
		GameObject cl = Instantiate ( Cloud, Point.position, Quaternion.identity );
		cl.GetComponent<Stage02_Colud>()._animation.PlayQueued("Move_Cloud_04_01");
	}


	public void HPSub( int i ) {
		if( isShadow == false ) {
			HP -= i;
			Instantiate ( Effect_Damege, HitPoint.position, Quaternion.identity );
		}
		Audio_HPSub( );
	}

	void Audio_HPSub ( ) {
		// The sound plays on every third hit starting with the second: se_count 1, 4, 7 and so on,
		// which are hits two, five and eight; a clip that is already playing is not restarted.
		if ( se_count % 3 == 1 ) {
			if( isShadow == true ) {
				if ( !Audio_Block.isPlaying ) {
					Audio_Block.Play();
				}
			}
			else {
				if ( !Audio_Damege.isPlaying ) {
					Audio_Damege.Play();			
				}
			}
		}
		se_count++;
	}

	/// <summary>
	/// The flag is inverted relative to the argument: true clears isShadow and hides Lights, while
	/// false sets it and shows them.
	/// </summary>
	public void Switch_Shadow_Area ( bool b) {
		if(b == true) {
			isShadow = false;
			Lights.SetActive(false);
		}
		else {
			isShadow = true;
			Lights.SetActive(true);
		}
	}
}

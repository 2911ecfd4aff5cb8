/*
 * Runs a timed bomb: a looping fuse sound plays, then the bomb explodes, pushes nearby rigidbodies
 * and removes itself three seconds later.
 */
using UnityEngine;
using System.Collections;

public class Item_Script : MonoBehaviour {


  public BlackBox importblackbox;
   
   public Renderer bombmeshrenderer;

   
   public ParticleSystem bomb_explo_Pfx;
   public ParticleEmitter bomb_fuse_Pfx;
   float radius = 30.0f;
   float power = 7000.0f;
   int uppower = 150;
   float timmer = 2.5f;

   //SE
   public AudioSource audio_source_Bomb;
   public AudioClip fuse_fx;
   public AudioClip bomb_explo_fx;

	//---------유니티 오버라이딩 부류---------------
	public void Start () {

    // Power becomes 7000 minus 150 plus 150 per bomb power level, so level 2 gives 7150.
    power -=uppower;
    power +=(BlackBox.bntsys_bpower *uppower);
    bomb_explo_Pfx.enableEmission=true;
    bombmeshrenderer.enabled=true;
    bomb_fuse_Pfx.emit =true;


    //SE
    audio_source_Bomb.volume = BlackBox.fxsoundvol;
    audio_source_Bomb.clip = fuse_fx;
    audio_source_Bomb.loop = true;
    audio_source_Bomb.Play();

    StartCoroutine(BombAction());
	}
   //--------------커스텀 함수 부류-----------------
   public IEnumerator BombAction()
   {
   yield return new WaitForSeconds(timmer);
	// Raises the shared flag when the fuse ends.
	BlackBox.BombisReady=true;
		
   bomb_explo_Pfx.Play(true);

   // Making the bomb kinematic keeps its own blast from moving it.
   rigidbody.isKinematic =true;
   bombmeshrenderer.enabled=false;
   bomb_fuse_Pfx.emit =false;
   bomb_fuse_Pfx.renderer.enabled =false;

    //SE
    audio_source_Bomb.Stop();
    audio_source_Bomb.loop = false;
    audio_source_Bomb.clip = bomb_explo_fx;
    audio_source_Bomb.Play();



   Vector3 explosionPos = transform.position;
         Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
         foreach (Collider hit in colliders) 
         {
          if(!hit)
            continue;
		  // Other bombs are matched by their clone name and skipped.
		  if (hit.name =="Bomb(Clone)")
		  continue;

		  if (hit.rigidbody)

			hit.rigidbody.AddExplosionForce(power, explosionPos, radius, 2.0f);
		       
         }


   yield return new WaitForSeconds(3);

	// The delay lets the explosion effect and sound finish first.
	Destroy(gameObject);
   }


}

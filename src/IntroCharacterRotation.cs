/*
 * Spins the object about its up axis while it is dragged with the left mouse button, and keeps it
 * spinning after release. Update takes the rate from horizontal mouse movement and smooths it into
 * avgSpeed. On release, speed takes the smoothed rate. The animation event methods do nothing.
 */
using UnityEngine;

public class IntroCharacterRotation : MonoBehaviour {
	
	private bool  dragging = false;
	private float rotationSpeed = 10;
	private float lerpSpeed = 1;
    private Vector3 speed = new Vector3();
    private Vector3 avgSpeed = new Vector3();
    
	
	//==============기본 동작들 자동 실행 됨.========
	void OnMouseDown()
	{
        
       dragging = true;
    }

    void OnMouseUp()
    {
        dragging = false;
    }

        void Update()
	{
		if(Input.GetMouseButton(0) && dragging)
		{
			speed = new Vector3(-Input.GetAxis("Mouse X") , 0, 0 );
            // A factor of deltaTime times 0.1 moves the average only about 0.17% toward the
            // current speed per frame at 60 fps.
            avgSpeed = Vector3.Lerp(avgSpeed, speed, Time.deltaTime * 0.1f); 
           
        }
		else if(dragging)
		{
            // Nothing reduces speed afterwards, so the spin continues at this rate until the next
            // drag.
            speed = avgSpeed; 
            dragging = false;
        }
        // The angle is not scaled by deltaTime, so each frame turns speed.x times 10 degrees, and
        // the spin rate depends on frame rate.
        this.transform.Rotate(transform.up * speed.x * rotationSpeed, Space.World);
	}



    //INTRO PLAYER애니 이벤트
    public void SkillCastingEffectEvent()
    {

    }
    public void SkillEvent()
    {

    }
    public void SkillEffectEvent()
    {

    }
    public void SkillProjectileEvent()
    {

    }
    public void AttackEffectEvent()
    {

    }
    public void AttackSoundEvent()
    {

    }
    public void AttackEvent()
    {

    }
}

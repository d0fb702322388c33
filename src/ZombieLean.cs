/*
 * Drives one zombie: it wanders toward random points until it notices the player, by distance
 * (smell) or by a shot fired within hearing range, then turns, walks toward the player and attacks
 * inside attackRange. Its behaviour lives in _characterState; Update and its helpers set that
 * state, and updateAnimationsSounds turns it into an animation cross-fade and an audio clip each
 * frame, moving one-shot states (Die, FallDown, Hit) on to a follow-up state. Damage, HeadHit and
 * BodyHit lower health, and at zero or below the zombie enters Die, which may drop a pickup, pays
 * hitReward through the player's XP component and destroys the object 5 seconds later. Once the
 * player's health reaches zero, zombies within attack range fall down and switch to the eating
 * idle.
 */
using UnityEngine;

public class ZombieLean : MonoBehaviour
{
    public float bodyHitXP; // score for hitted other parts of zombie's body instead of head
    public float headHitXP; // score for hitted zombie's head ,need higher score
    private float hitReward; // score for killing the zombie
    private string msg;

    /// <summary>
    /// Update treats any value at or below 0 as death.
    /// </summary>
    public float health = 100.0f;
    /// <summary>
    /// Distance under which the zombie becomes aware of the player without any shot being fired.
    /// </summary>
    public int smellingPower = 10;
    /// <summary>
    /// Distance under which a shot fired this frame makes the zombie aware.
    /// </summary>
    public int hearingPower = 5;
    public Transform targetPlayer;
    private vp_FPPlayerDamageHandler playerHealth;
    /// <summary>
    /// Set by smell, hearing, isPlayerCloseEnough and zombieAwared; only playerIsInSight clears it,
    /// when the player is farther than sight.
    /// </summary>
    private bool awared;
    /// <summary>
    /// Set by alertNearBySound; while true the zombie stops wandering and turns toward the player.
    /// It is cleared when the player is out of sight range or once the zombie faces the player.
    /// </summary>
    private bool nearByBulletHit;
    /// <summary>
    /// Distance used by playerIsInSight to keep chasing and by isPlayerCloseEnough to keep a bullet
    /// alert going.
    /// </summary>
    public int sight = 15;
    public float attackingPower = 10.0f;

    private AudioSource audioSource;
    public AudioClip idleSound1;
    public AudioClip idleSound2;
    /// <summary>
    /// Chosen at random from the two clips in Start, as is awaredSound below.
    /// </summary>
    private AudioClip idleSound;
    public AudioClip awaredSound1;
    public AudioClip awaredSound2;
    private AudioClip awaredSound;
    public AudioClip attackingSound1;
    public AudioClip attackingSound2;
    public AudioClip zombieDiedClip1;
    public AudioClip zombieDiedClip2;

    /// <summary>
    /// The new modifier hides an inherited member of the same name; this field is filled from the
    /// child object in Awake.
    /// </summary>
    new private Animation animation;
    private CharacterState _characterState;
    /// <summary>
    /// These names are passed to Animation.CrossFade and must match clip names on the child model's
    /// Animation component.
    /// </summary>
    public static string IDLE = "idle";
    public static string IDLE_EATING = "idlefloor";
    public static string IDLE_BREAK = "idlebreak";
    public static string ATTACK1 = "attack1";
    public static string ATTACK2 = "attack2";
    public static string HIT = "hit";
    public static string FALL_DOWN = "falldown";
    public static string DIE = "die";
    public static string GETUP1 = "getup1";
    public static string GETUP2 = "getup2";
    public static string CLIMB = "climb";
    public static string WALK1 = "walk1";
    public static string WALK2 = "walk2";

    private bool deadAnim;

    public GameObject headBlood;
    private ParticleSystem headBloodFX;
    /// <summary>
    /// Written by lookTowardsPlayer and read by moveTowardsPlayer to compare facing angles.
    /// </summary>
    private Quaternion targetRotation;

    public CapsuleCollider bodyCol;
    private bool isGrounded; //check if zombie is on the ground
    /// <summary>
    /// Frames left before a new wander target is picked; it counts down once per wandering frame,
    /// so its length in seconds depends on frame rate.
    /// </summary>
    public int timethink;
    public Vector3 targetPosition; //position the zombie wanders towards
    public float walkSpeed = 10.0f;
    /// <summary>
    /// Shared by wandering and chasing, so the steering blend carries over when the zombie switches
    /// between them.
    /// </summary>
    private Vector3 moveDirection = Vector3.zero;
    private CharacterController characterController;
    public float attackRange = 0.5f; // the distance between zombie and player, within attackRange, zombie is able to attack
    public float DistanceToGround = 0.1f; //distance ray cast from collider bounds till hit the ground
    /// <summary>
    /// Grows more negative on each wandering frame off the ground and is fed into the y component
    /// of every Move call.
    /// </summary>
    private float fallvelocity;
    public float GravityMult = 1; //the zombie falling speed when drop on ground
    private int wanderingAnim; //sometimes zombie are walking(two animations), sometimes are standing(idle)

	/// <summary>
	/// Pickup prefabs that giveReward may spawn one unit above the zombie when it dies.
	/// </summary>
	public GameObject healthPref;
	public GameObject cashPref;
	public GameObject ammoPref;
	public GameObject grenadePref;

    void Awake()
    {
        // Needs a child named zombie with an Animation component, and a child named Blood_streak01
        // under headBlood holding a ParticleSystem.
        animation = transform.FindChild("zombie").GetComponent<Animation>();
        audioSource  = GetComponent<AudioSource>();
        headBloodFX = headBlood.transform.FindChild("Blood_streak01").GetComponent<ParticleSystem>();
        // The head blood effect stays off until a head shot turns it on.
        headBloodFX.Stop();
        headBlood.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // Needs an object tagged Player whose root carries vp_FPPlayerDamageHandler; Update reads
        // its CurrentHealth every frame.
        targetPlayer = GameObject.FindGameObjectWithTag("Player").transform;
        playerHealth = targetPlayer.root.gameObject.GetComponent<vp_FPPlayerDamageHandler>();
        _characterState = CharacterState.Idle;
        // hitReward builds up from hits and is paid out on death, so it starts at 0.
        hitReward = 0;
        msg = "+";

        characterController = GetComponent<CharacterController>();
        // Random.Range with int arguments excludes the maximum, so this gives 1 or 2.
        wanderingAnim = Random.Range(1, 3);
        int soundType = Random.Range(1, 3);
        if(soundType == 1)
        {
            idleSound = idleSound1;
        }
        else
        {
            idleSound = idleSound2;
        }

        soundType = Random.Range(1, 3);
        if (soundType == 1)
        {
            awaredSound = awaredSound1;
        }
        else
        {
            awaredSound = awaredSound2;
        }
        audioSource.volume = 1.0f;

    }

    // Update is called once per frame
    void Update()
    {
        // After the player dies, zombies stop chasing: one that is already eating keeps eating,
        // and the others only run the smell and hearing checks and fall down once within
        // attackRange.
        if (playerHealth.CurrentHealth <= 0.0f)
        {
            if(_characterState == CharacterState.IdleEating)
            {
                updateAnimationsSounds();
                return;
            }
            lookForPlayer();
            if (closeEnoughToAttack())
            {
                // FallDown plays once in updateAnimationsSounds and then becomes IdleEating, which
                // the early return above keeps in place.
                _characterState = CharacterState.FallDown;
            }
            updateAnimationsSounds();
            return;
        }

        if (health > 0)
        {
            // The zombie wanders only while it is neither aware nor alerted by a nearby bullet.
            if(!awared && !nearByBulletHit)
            {
                zombieWandering();
            }
        
            lookForPlayer();
            if (nearByBulletHit)
            {
                lookTowardsPlayer();
                // With the player beyond sight, the alert ends and the zombie wanders again.
                if (!isPlayerCloseEnough())
                {
                    nearByBulletHit = false;
                }
            }

            // An aware zombie chases only within sight; beyond it, playerIsInSight clears
            // awareness, the idle break animation plays, and on the next frame the zombie wanders
            // again.
            if(isPlayerDetected())
            {
                if(playerIsInSight())
                {
                    walkTowardsPlayer();
                    if (closeEnoughToAttack())
                    {
                        attackPlayer();
                    }
                }
                else
                {
                    _characterState = CharacterState.IdleBreak;
                }
             }         

        }

        else if (_characterState != CharacterState.Dead)
        {
            // Die is set only once, because updateAnimationsSounds moves it on to Dead, so the
            // death rewards run a single time.
            _characterState = CharacterState.Die;
        }

        updateAnimationsSounds();
    }

    void LateUpdate()
    {
        // Clears the shared firing flag once every zombie has updated, so only shots from this
        // frame can be heard.
        vp_FPWeaponHandler.isFiring = false;
    }

    private void zombieWandering()
    {
        // When the countdown runs out, picks a point from -400 to 399 on x and z and a new wait of
        // 100 to 499 frames.
        if (timethink <= 0)
        {
            targetPosition = new Vector3(Random.Range(-400, 400), 0, Random.Range(-400, 400));
            timethink = Random.Range(100, 500);
        }
        else
        {
            timethink--;
        }
        isGrounded = GroundChecking();

        // Flattens the target to the zombie's own height so steering stays horizontal; vertical
        // motion comes only from fallvelocity.
        targetPosition.y = transform.position.y;

        Quaternion _targetRotation = Quaternion.LookRotation((targetPosition - transform.position).normalized);
        // Turns by a Time.deltaTime fraction of the remaining angle each frame, so turning slows
        // near the target direction.
        transform.rotation = Quaternion.Lerp(transform.rotation, _targetRotation, Time.deltaTime * 1f);

        Vector3 _targetDirection = (targetPosition - transform.position).normalized;
        // Blends the move direction toward the target by walkSpeed * deltaTime per frame; with
        // walkSpeed 10 at 60 fps that is about 17% per frame.
        moveDirection = Vector3.Lerp(moveDirection, _targetDirection, Time.deltaTime * walkSpeed);
        moveDirection.y = fallvelocity;
        characterController.Move(moveDirection * walkSpeed * Time.deltaTime);

        // A walk state is set only if the controller actually moved; otherwise the previous state
        // is kept.
        if (characterController.velocity.magnitude > 0f)
        {
            if(wanderingAnim == 1)
            {
                _characterState = CharacterState.Walk1;
            }
            else if(wanderingAnim == 2)
            {
                _characterState = CharacterState.Walk2;
            }

        }

        if (!isGrounded)
        {
            // Applies a downward acceleration of 90 * GravityMult per second squared only while
            // not grounded; the new speed is used on the next move.
            fallvelocity -= 90 * GravityMult * Time.deltaTime;
        }
      
    }

    /// <summary>
    /// Counts as grounded if the controller reports it or a downward ray from the collider centre
    /// hits within DistanceToGround + 0.1; returns false when there is no Collider.
    /// </summary>
    public bool GroundChecking()
    {
        if (GetComponent<Collider>())
        {
            if (characterController.isGrounded)
            {
                return true;
            }

            RaycastHit hit;
            if (Physics.Raycast(GetComponent<Collider>().bounds.center, -Vector3.up, out hit, DistanceToGround + 0.1f))
            {
                return true;
            }
        }
        return false;
    }

    private bool playerIsInSight()
    {
        // A distance exactly equal to sight still counts as in sight. Out of sight, awareness is
        // cleared as well.
        if (Vector3.Distance(targetPlayer.position, this.transform.position) > sight)
        {
            awared = false;
            return false;
        }
        return true;
    }

    /// <summary>
    /// The incoming value is scaled by 100, so 0.5 removes 50 health. It sets hitReward to 25,
    /// replacing any body-hit total, and spawns six Blood_Explosion effects at half the
    /// controller's height. Death is then picked up by Update on the next frame.
    /// </summary>
    public void Damage(float damage)
    {
        damage = damage * 100;
        health -= damage;
        hitReward = 25;

		GameObject clone;
		// Resources.Load finds the prefab only if it sits in a Resources folder.
		clone = Instantiate(Resources.Load("Blood_Explosion")) as GameObject;
		clone.transform.position = new Vector3 (transform.position.x, transform.position.y + characterController.height / 2, transform.position.z); 
		GameObject clone2;
		clone2 = Instantiate(Resources.Load("Blood_Explosion")) as GameObject;
		clone2.transform.position = new Vector3 (transform.position.x, transform.position.y + characterController.height / 2, transform.position.z); 

		GameObject clone3;
		clone3 = Instantiate(Resources.Load("Blood_Explosion")) as GameObject;
		clone3.transform.position = new Vector3 (transform.position.x, transform.position.y + characterController.height / 2, transform.position.z); 
		GameObject clone4;
		clone4 = Instantiate(Resources.Load("Blood_Explosion")) as GameObject;
		clone4.transform.position = new Vector3 (transform.position.x, transform.position.y + characterController.height / 2, transform.position.z); 

		GameObject clone5;
		clone5 = Instantiate(Resources.Load("Blood_Explosion")) as GameObject;
		clone5.transform.position = new Vector3 (transform.position.x, transform.position.y + characterController.height / 2, transform.position.z); 
		GameObject clone6;
		clone6 = Instantiate(Resources.Load("Blood_Explosion")) as GameObject;
		clone6.transform.position = new Vector3 (transform.position.x, transform.position.y + characterController.height / 2, transform.position.z); 
    }

    /// <summary>
    /// Turns _characterState into an animation cross-fade and, for most states, an audio clip.
    /// </summary>
    private void updateAnimationsSounds()
    {
        if (_characterState == CharacterState.Idle)
        {
            animation.CrossFade(IDLE);
            audioSource.clip = idleSound;
        }
        else if (_characterState == CharacterState.Walk1)
        {
            // Keeps a hit reaction from being cut short, because Hit switches the state to Walk1
            // on the same frame.
            if (!animation.IsPlaying(HIT))
            {
                animation.CrossFade(WALK1);
            }
            audioSource.clip = awaredSound;
        }
        else if (_characterState == CharacterState.Walk2)
        {
            if (!animation.IsPlaying(HIT)) {
                 animation.CrossFade(WALK2);
             }
            audioSource.clip = awaredSound;
        }
        else if (_characterState == CharacterState.Die)
        {
            animation.CrossFade(DIE);
            // Switching to Dead first means this branch runs once, so the reward, XP and Destroy
            // are not repeated.
            _characterState = CharacterState.Dead;

            int soundType = Random.Range(1, 3);
            if (soundType == 1)
            {
                audioSource.clip = zombieDiedClip1;
            }
            else
            {
                audioSource.clip = zombieDiedClip2;
            }
            // The object is removed 5 seconds later, leaving time for the die animation to play.
            Destroy(this.gameObject, 5.0f);
            // giveReward runs before zombieDied increments XP.zombiesKilled, so drops start with
            // the seventh kill.
            giveReward();
            deadAnim = true;
            zombieDied();
        }
        else if (_characterState == CharacterState.Getup1)
        {
            animation.CrossFade(GETUP1);
        }
        else if (_characterState == CharacterState.Getup2)
        {
            animation.CrossFade(GETUP2);
        }
        else if (_characterState == CharacterState.Climb)
        {
            animation.CrossFade(CLIMB);
        }
        else if (_characterState == CharacterState.FallDown)
        {
            animation.CrossFade(FALL_DOWN);
            _characterState = CharacterState.IdleEating;
        }
        else if(_characterState == CharacterState.Hit)
        {
            animation.CrossFade(HIT);
            _characterState = CharacterState.Walk1;
            // The hit reaction reuses the first death clip as its sound.
            audioSource.clip = zombieDiedClip1;
        }
        else if (_characterState == CharacterState.IdleBreak)
        { 
            animation.CrossFade(IDLE_BREAK);
        }
        else if (_characterState == CharacterState.IdleEating)
        {
            animation.CrossFade(IDLE_EATING);
        }else if(_characterState == CharacterState.Attack1)
        {
            animation.CrossFade(ATTACK1);
            audioSource.clip = attackingSound1;
        }
        else if (_characterState == CharacterState.Attack2)
        {
            animation.CrossFade(ATTACK2);
            audioSource.clip = attackingSound2;
        }
        else if (_characterState == CharacterState.Dead)
        {
            // Dead skips the playback check below, so nothing is started after death.
            return;
        }
        // Play is called only when the source is idle, so the same clip is not restarted every
        // frame.
        if (!audioSource.isPlaying)
        {
            audioSource.Play();
        }
        
    }

    private void giveReward() {
        if (XP.zombiesKilled > 5) {
            // With rand from 1 to 10: 1 or 8 drops ammo (20%), 2 health, 4 a grenade and 6 cash
            // (10% each), and any other value drops nothing (50%).
            int rand = Random.Range(1, 11);

            switch (rand)
            {
                case 1:
                case 8:
                    Instantiate(ammoPref,
                    new Vector3(transform.position.x, transform.position.y + 1,
                    transform.position.z), Quaternion.identity);
                    break;
                
                case 2:
                    Instantiate(healthPref,
                    new Vector3(transform.position.x, transform.position.y + 1,
                    transform.position.z), Quaternion.identity);
                    break;
                case 4:
				    Instantiate(grenadePref,
                    new Vector3(transform.position.x, transform.position.y + 1,
                    transform.position.z), Quaternion.identity);
                    break;
                case 6:
                    Instantiate(cashPref,
                    new Vector3(transform.position.x, transform.position.y + 1,
                    transform.position.z), Quaternion.identity);
                    break;
            }
        }
            
    }

    void zombieDied() {
        // Pays the accumulated hitReward, truncated to int, through the XP component on the
        // player's Transform, then counts the kill.
        targetPlayer.GetComponent<XP>().addXP((int)hitReward);
        targetPlayer.GetComponent<XP>().zombieKilled();
    }

    void lookForPlayer()
    {
        smell();
        hearGunShot();
    }

    void HeadHit(Vector3 point)
    {
        // A head shot sets the reward to headHitXP, replacing any body-hit points, and kills
        // outright. A later head hit on a dead zombie changes only the reward.
        msg = "Head Shot!! +";
        hitReward = headHitXP;
        if (health > 0)
        {
            if(headBlood != null)
            {
                headBlood.SetActive(true);
                headBloodFX.Play();
            }
            // Kill
            health = 0;
            _characterState = CharacterState.Die;
        }
    }

    void BodyHit(Bullet bullet)
    {
        // Body hits add up: each adds bodyHitXP to the reward, subtracts bulletStrength and spawns
        // one blood effect at the hit point.
        hitReward += this.bodyHitXP;
        this.health -= bullet.bulletStrength;

        GameObject clone;
        clone = Instantiate(Resources.Load("Blood_Explosion")) as GameObject;
        clone.transform.position = bullet.hitPoint;

        // A surviving hit plays the Hit reaction; for a killing hit, Update switches to Die
        // instead.
        if (health > 0)
        {
            _characterState = CharacterState.Hit;
        }    
    }

    void smell()
    {
        //if the player is within my smelling Range then become aware
        if (!awared && Vector3.Distance(targetPlayer.position, this.transform.position) < smellingPower)
        {
            // Hit and attack states are left alone so those animations aren't replaced, but
            // awareness is still set.
            if (_characterState != CharacterState.Hit && _characterState != CharacterState.Attack1 && _characterState != CharacterState.Attack2)
            {
                _characterState = CharacterState.Walk1;
            }
            awared = true;
        }
    }

    /// <summary>
    /// Unlike smell, this also runs when the zombie is already aware, and it picks Walk2. With the
    /// default ranges (hearing 5, smell 10), a zombie in hearing range is also in smell range, so
    /// hearing mostly just switches the walk animation.
    /// </summary>
    void hearGunShot()
    {
        //if the player is within my hearing Range then become aware
        if (vp_FPWeaponHandler.isFiring && Vector3.Distance(targetPlayer.position, this.transform.position) < hearingPower)
        {
            if (_characterState != CharacterState.Hit && _characterState != CharacterState.Attack1 && _characterState != CharacterState.Attack2)
            {
                _characterState = CharacterState.Walk2;
            }
            awared = true;
        }
    }

    private bool isPlayerCloseEnough()
    {
        // Used during a bullet alert: within sight, it also makes the zombie aware, so the alerted
        // zombie starts chasing.
        if (Vector3.Distance(targetPlayer.position, this.transform.position) < sight)
        {
            awared = true;
            return true;
        }
        return false;
    }

    private bool isPlayerDetected()
    {
        return awared;
    }

    void lookTowardsPlayer()
    {
        // The look direction includes the height difference, and each frame the zombie turns 1.1 *
        // deltaTime of the remaining angle.
        targetRotation = Quaternion.LookRotation(targetPlayer.position - this.transform.position);
        this.transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 1.1f * Time.deltaTime);
        
    }
    
    void moveTowardsPlayer()
    {
        // Moves only when facing within 5 degrees of the player, either way round.
        if (Mathf.Abs(Mathf.DeltaAngle(transform.rotation.eulerAngles.y, targetRotation.eulerAngles.y)) < 5.0f)
        {
            // Facing the player ends any bullet alert.
            if(nearByBulletHit)
            {
                nearByBulletHit = false;
            }
            Vector3 _targetDirection = (targetPlayer.transform.position - transform.position).normalized;
            moveDirection = Vector3.Lerp(moveDirection, _targetDirection, Time.deltaTime * walkSpeed);
            // Carries the fall speed built up while wandering into the y of each step.
            moveDirection.y = fallvelocity;
            characterController.Move(moveDirection * walkSpeed * Time.deltaTime);
        }
    }

    private void walkTowardsPlayer()
    {
        // The zombie holds still while a hit reaction or an attack is under way.
        if (_characterState != CharacterState.Hit && _characterState != CharacterState.Attack1 && _characterState != CharacterState.Attack2)
        {
            lookTowardsPlayer();
            moveTowardsPlayer();
        }
    }

    private bool closeEnoughToAttack()
    {
        // Only a distance strictly less than attackRange counts as in range.
        if (Vector3.Distance(this.transform.position, targetPlayer.position) < attackRange)
        {
            return true;
        }

        // Out of range, the state resets to Walk1 unless the player is dead or a hit is playing,
        // which ends an attack once the player steps away.
        if(playerHealth.CurrentHealth > 0 && _characterState != CharacterState.Hit)
        {
            _characterState = CharacterState.Walk1;
        }
        return false;
    }

    void attackPlayer()
    {
        if (playerHealth.CurrentHealth > 0)
        {
            print("Attack player");
            // Runs on each frame the player is in range, so total damage depends on how many
            // frames the player stays close. SendMessage reaches every script on the player's
            // object, and a missing receiver is not an error.
            targetPlayer.SendMessage("Damage", 0.0005f, SendMessageOptions.DontRequireReceiver);
            _characterState = CharacterState.Attack1;
        }
    }

    public void zombieAwared()
    {
        // Makes the zombie chase from the next Update, as long as the player is within sight.
        this.awared = true;
    }
    public void alertNearBySound()
    {
        // Starts the turn-toward-player alert, which stops wandering until the zombie faces the
        // player or the player leaves sight range.
        this.nearByBulletHit = true;
    }
    
}

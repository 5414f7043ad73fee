/*
 * Drives an agent's melee swings and throws, and decides which item and arm sprites its hands
 * show. CheckAttack checks interface state, death, cooldown, menu and time scale before anything
 * happens. It then either starts Attack or, while an attack animation is still playing, records a
 * follow-up in didAttackAgain. Attack and Throw aim the melee container, restart an Animator clip,
 * set the cooldown, lunge and hitbox per item, and call ShowMelee, which swaps in the swing
 * sprites and sets attackAnimPlaying. HideMelee restores the real arms and clears the per-swing
 * flags, and LateUpdate re-sorts the container in depth and re-decides the held-item sprites each
 * frame while the agent lives and its brain is active.
 */
using UnityEngine;

/// <summary>
/// Reads most of its state from the Agent found above it in the transform hierarchy. The item
/// sprite is the first child of the first swing-arm sprite, so the item moves with that arm.
/// </summary>
public class Melee : PlayfieldObject
{
    public int defaultDamage = 10;
    public string meleeType;
    public InvItem invItem;
    public Agent agent;
    public bool canDamage;
    public PlayfieldObject attackObject;
    public int meleeState;
    public BoxCollider2D boxCollider2D;
    public Movement movement;

    /// <summary>
    /// These renderers come from the same child objects as the tk2dSprite fields below; enabling or
    /// disabling them is how the swing arms and item appear and vanish.
    /// </summary>
    public MeshRenderer meshRendererMelee;
    public MeshRenderer meshRendererArm1;
    public MeshRenderer meshRendererArm2;

    public tk2dSprite meleeSprite;
    public tk2dSprite arm1Sprite;
    public tk2dSprite arm2Sprite;

    public Renderer meleeSpriteRenderer;
    public Renderer arm1SpriteRenderer;
    public Renderer arm2SpriteRenderer;

    /// <summary>
    /// Renderers of the arms drawn on the agent's body, not the swing arms above. Swings hide one
    /// or both of them, and HideMelee and LateUpdate turn them back on.
    /// </summary>
    public Renderer realArm1;
    public Renderer realArm2;

    /// <summary>
    /// Filled in Start from spawner-level materials that every Melee instance shares.
    /// </summary>
    public Material meleeOff;
    public Material arm1Off;
    public Material arm2Off;

    public Material meleeLightUp;
    public Material arm1LightUp;
    public Material arm2LightUp;

    public Transform meleeTr;
    public Transform arm1Tr;
    public Transform arm2Tr;

    /// <summary>
    /// Animator on the container two levels up. Attack and Throw restart its clip from the
    /// beginning with Play(name, -1, 0) and set its speed.
    /// </summary>
    public Animator meleeContainerAnim;

    public Transform meleeContainerTr;
    public Movement meleeContainerMovement;

    /// <summary>
    /// Set to 100 by ShowMelee and to 0 by HideMelee.
    /// </summary>
    public float visibleTime;

    public InvItem visibleMelee;

    public MeleeHitbox meleeHitbox;

    /// <summary>
    /// Start sets this to true, and each swing or throw clears it. CheckAttack refuses to attack
    /// while it is false.
    /// </summary>
    public bool canAttackAgain;
    /// <summary>
    /// Set by CheckAttack when a request arrives while an attack animation is still playing, with
    /// didAttackAgainSpecial recording which slot was asked for. Both Attack and Throw reset it to
    /// false.
    /// </summary>
    public bool didAttackAgain;
    public bool didAttackAgainSpecial;

    /// <summary>
    /// Most swing branches set this to false. The MeleeMobility trait sets it back to true after
    /// the per-item settings.
    /// </summary>
    public bool canMove;

    /// <summary>
    /// Set by Throw and cleared by HideMelee. While it is true, ShowMelee hides the item sprite and
    /// LateUpdate treats an equipped melee weapon as resting in the hand.
    /// </summary>
    public bool throwing;

    public bool depletedDuringThisAttack;

    public bool successfullyBackstabbed;

    public GameObject particles;
    public GameObject hitParticles;
    public Transform hitParticlesTr;

    /// <summary>
    /// Set by the two-handed swing cases, which hide both real arms. While it is set, LateUpdate
    /// keeps the special ability out of the second hand during an attack made with another item.
    /// </summary>
    public bool twoHandSwing;

    /// <summary>
    /// Scale for a thrown item held in the second hand, except TossItem, which is drawn at scale 1.
    /// </summary>
    public Vector3 heldItemScale;

    /// <summary>
    /// Extra multiplier applied to the container and to held items when the agent sprite's x scale
    /// lies strictly between 0.65 and 0.67.
    /// </summary>
    public Vector3 diminutiveScale;

    /// <summary>
    /// Base container scale that Attack restores at the start of every swing.
    /// </summary>
    public Vector3 meleeScale;

    /// <summary>
    /// When set, every lunge force except punchForce becomes 400, the animation runs at 0.8 speed,
    /// swing sounds are skipped, and non-melee items may attack.
    /// </summary>
    public bool specialLunge;

    public bool chargingSpecialLunge;
    public bool chargingSpecialCharge;

    /// <summary>
    /// ShowMelee sets this to true. While it stays true, CheckAttack buffers requests instead of
    /// starting a new Attack.
    /// </summary>
    public bool attackAnimPlaying;

    /// <summary>
    /// Caches references by fixed hierarchy positions. The agent is four parents up and the
    /// container two parents up. Children 0 and 1 are the swing arms, and the agent's first child
    /// carries the AgentHitbox. Reordering any of these objects breaks the lookups.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        agent = transform.parent.transform.parent.transform.parent.transform.parent.GetComponent<Agent>();
        movement = (GetComponent("Movement") as Movement);
        boxCollider2D = GetComponentInChildren<BoxCollider2D>();
        meshRendererArm1 = transform.GetChild(0).GetComponent<MeshRenderer>();
        meshRendererArm2 = transform.GetChild(1).GetComponent<MeshRenderer>();
        // The body arms come from the AgentHitbox on the agent's first child, so that child must
        // exist before this Awake runs.
        realArm1 = agent.transform.GetChild(0).GetComponent<AgentHitbox>().arm1.GetComponent<Renderer>();
        realArm2 = agent.transform.GetChild(0).GetComponent<AgentHitbox>().arm2.GetComponent<Renderer>();
        // The item renderer and sprite are found under arm 1, so arm 1 must be resolved first.
        meshRendererMelee = meshRendererArm1.transform.GetChild(0).GetComponent<MeshRenderer>();
        arm1Sprite = transform.GetChild(0).GetComponent<tk2dSprite>();
        arm2Sprite = transform.GetChild(1).GetComponent<tk2dSprite>();
        meleeSprite = arm1Sprite.transform.GetChild(0).GetComponent<tk2dSprite>();
        arm1SpriteRenderer = arm1Sprite.GetComponent<Renderer>();
        arm2SpriteRenderer = arm2Sprite.GetComponent<Renderer>();
        meleeSpriteRenderer = meleeSprite.GetComponent<Renderer>();
        meleeTr = meleeSprite.transform;
        arm1Tr = arm1Sprite.transform;
        arm2Tr = arm2Sprite.transform;
        meleeContainerAnim = transform.parent.transform.parent.GetComponent<Animator>();
        meleeContainerTr = transform.parent.transform.parent.transform;
        meleeContainerMovement = transform.parent.transform.parent.GetComponent<Movement>();
        meleeHitbox = GetComponentInChildren<MeleeHitbox>();
        // The HitParticles object lives under arm 1. Each weapon branch in Attack moves its local
        // position, for example 0.3 up for long swings and 0.3 along x for the knife.
        hitParticles = arm1Sprite.transform.FindChild("HitParticles").gameObject;
        hitParticlesTr = hitParticles.transform;
        // Example of the scales combined: a small agent's container becomes 1.3 × 1.5 = 1.95 on x
        // and y during a swing.
        heldItemScale = new Vector3(0.7f, 0.7f, 1);
        diminutiveScale = new Vector3(1.5f, 1.5f, 1);
        meleeScale = new Vector3(1.3f, 1.3f, 1);
    }

    /// <summary>
    /// Copies the GUI references from the agent into inherited fields that CheckAttack reads, tints
    /// both swing arms with the skin colour, and hides the swing sprites and both held items. It
    /// then links the shared materials.
    /// </summary>
    private void Start()
    {
        canAttackAgain = true;
        mainGUI = agent.mainGUI;
        worldSpaceGUI = agent.worldSpaceGUI;
        arm1Sprite.color = agent.agentHitboxScript.skinColor;
        arm2Sprite.color = agent.agentHitboxScript.skinColor;
        HideMelee();
        agent.agentHitboxScript.heldItem.GetComponent<Renderer>().enabled = false;
        agent.agentHitboxScript.heldItem2.GetComponent<Renderer>().enabled = false;
        canMove = true;
        // The first Melee to start builds the shared materials and raises the flag, so later
        // instances only copy the references.
        if (gc.spawnerMain.setMeleeMaterials == false)
        {
            gc.spawnerMain.setMeleeMaterials = true;
            // The two arm "off" entries are the same object as the spawner's agentsMaterial, and
            // the item "off" entry is itemsMaterial itself, so the shader assignments below change
            // those materials directly. The light-up entries are Instantiate copies, so switching
            // their shader leaves the originals alone.
            gc.spawnerMain.meleeArm1Off = gc.spawnerMain.agentsMaterial;
            gc.spawnerMain.meleeArm2Off = gc.spawnerMain.agentsMaterial;
            gc.spawnerMain.meleeOff = gc.spawnerMain.itemsMaterial;
            gc.spawnerMain.meleeArm1Off.shader = agent.defaultShader;
            gc.spawnerMain.meleeArm2Off.shader = agent.defaultShader;
            gc.spawnerMain.meleeOff.shader = agent.defaultShader;
            gc.spawnerMain.meleeArm1LightUp = Instantiate(gc.spawnerMain.meleeArm1Off) as Material;
            gc.spawnerMain.meleeArm1LightUp.shader = gc.lightUpShader;
            gc.spawnerMain.meleeArm2LightUp = Instantiate(gc.spawnerMain.meleeArm2Off) as Material;
            gc.spawnerMain.meleeArm2LightUp.shader = gc.lightUpShader;
            gc.spawnerMain.meleeLightUp = Instantiate(gc.spawnerMain.meleeOff) as Material;
            gc.spawnerMain.meleeLightUp.shader = gc.lightUpShader;
        }
        arm1Off = gc.spawnerMain.meleeArm1Off;
        arm2Off = gc.spawnerMain.meleeArm2Off;
        meleeOff = gc.spawnerMain.meleeOff;
        arm1LightUp = gc.spawnerMain.meleeArm1LightUp;
        arm2LightUp = gc.spawnerMain.meleeArm2LightUp;
        meleeLightUp = gc.spawnerMain.meleeLightUp;
    }

    /// <summary>
    /// CheckAttack refuses to attack while the agent's weaponCooldown is above 0. Every branch of
    /// Attack and Throw passes 1.
    /// </summary>
    public void SetWeaponCooldown(float cooldownTime)
    {
        agent.weaponCooldown = cooldownTime;
    }

    /// <summary>
    /// Entry point for callers that name what to hit. The stored object is used for aiming only
    /// when the agent is not an in-control player. The request still goes through CheckAttack with
    /// the regular weapon slot.
    /// </summary>
    public void Attack(PlayfieldObject myAttackObject)
    {
        attackObject = myAttackObject;
        CheckAttack(false);
    }

    /// <summary>
    /// Plays a punch-speed throw with the equipped weapon's slot. It bypasses CheckAttack and the
    /// item count check, so callers must decide whether a throw is allowed.
    /// </summary>
    public void Throw()
    {
        // throwing must be true before ShowMelee runs, because ShowMelee then hides the item
        // sprite and shows only the arms; HideMelee clears the flag afterwards.
        throwing = true;
        ShowMelee(false);
        canAttackAgain = false;
        didAttackAgain = false;
        // A drawn gun is hidden, and the second body arm is turned off, so only the swing arms
        // show during the throw.
        if (agent.gun.visibleGun != null)
        {
            agent.gun.HideGun();
        }
        realArm2.enabled = false;
        // In-control players aim from their input, and everyone else faces agent.opponent, which
        // must then be set.
        if (agent.isPlayer > 0 && agent.outOfControl == false)
        {
            agent.agentSpriteTransform.rotation = Quaternion.identity;
            if (agent.controllerType == "Keyboard")
            {
                meleeContainerMovement.RotateToMouseOffset(agent.agentCamera.actualCamera);
            }
            else
            {
                // On a gamepad with no thrown-item preview, the container takes the target's z
                // angle plus 90 (a target at 45 degrees gives 135), or else the gamepad weapon
                // angle. With a preview showing, the container rotates to the target object and
                // the preview is hidden.
                if (agent.mainGUI.invInterface.thrownItem == null)
                {
                    if (agent.target.AttackTowardTarget() == true)
                    {
                        meleeContainerTr.rotation = Quaternion.Euler(0, 0, agent.target.transform.eulerAngles.z + 90);
                    }
                    else
                    {
                        meleeContainerTr.rotation = Quaternion.Euler(0, 0, agent.gun.FindWeaponAngleGamepad());
                    }
                }
                else
                {
                    meleeContainerMovement.RotateToObject(agent.target.gameObject);
                    agent.mainGUI.invInterface.HideThrownItem();
                }
            }
            // The agent body is turned to the container's final angle so it faces the throw.
            agent.movement.RotateToAngle(meleeContainerTr.eulerAngles.z);
        }
        else
        {
            agent.agentSpriteTransform.rotation = Quaternion.identity;
            meleeContainerMovement.RotateToObject(agent.opponent.gameObject);
            movement.RotateToObject(agent.opponent.gameObject);
        }
        // Same cooldown, speed and clip as a fist punch.
        SetWeaponCooldown(1);
        meleeContainerAnim.speed = 5;
        meleeContainerAnim.Play("Melee-Punch", -1, 0);
        gc.audioHandler.Play(agent, "ThrowItem");
        agent.statusEffects.ExitBox();
        agent.statusEffects.RemoveInvisibleLimited();
    }

    /// <summary>
    /// Swings the item in the special ability slot or the weapon slot. With a count of 0 or less,
    /// nothing is shown, and a player is sent to ChooseWeapon. Otherwise it shows the item, enables
    /// the collider, aims, works out the lunge forces, and applies the per-item animation, hitbox,
    /// arm, sound and particle settings.
    /// </summary>
    public void Attack(bool specialAbility)
    {
        bool attack = false;
        InvItem attackItem = null;
        // ExitBox runs even when the attack is then refused for lack of count.
        agent.statusEffects.ExitBox();
        if (specialAbility == true)
        {
            attackItem = agent.inventory.equippedSpecialAbility;
        }
        else
        {
            attackItem = agent.inventory.equippedWeapon;
        }
        if (attackItem.invItemCount > 0)
        {
            attack = true;
        }
        else
        {
            if (agent.isPlayer > 0)
            {
                agent.inventory.ChooseWeapon();
                Debug.Log("Melee Broken");
            }
        }
        if (attack)
        {
            // ShowMelee sets attackAnimPlaying, so any CheckAttack during this swing is buffered.
            ShowMelee(specialAbility);
            boxCollider2D.enabled = true;
            if (specialAbility == true)
            {
                invItem = agent.inventory.equippedSpecialAbility;
            }
            else
            {
                invItem = agent.inventory.equippedWeapon;
            }
            // Clearing both flags means a follow-up has to be requested again during this swing.
            // canAttackAgain stays false until something outside this class sets it back.
            canAttackAgain = false;
            didAttackAgain = false;
            if (agent.isPlayer > 0 && agent.outOfControl == false)
            {
                agent.agentSpriteTransform.rotation = Quaternion.identity;
                // The special ability aims at the status effects' aim object unless that object is
                // the agent itself. Otherwise it uses the movement aim target, which may be null.
                PlayfieldObject aimTarget = agent.movement.FindAimTarget();
                if (specialAbility == true)
                {
                    if (agent.statusEffects.specialAttackAimObject != agent)
                    {
                        aimTarget = agent.statusEffects.specialAttackAimObject;
                    }
                }
                // With a keyboard, an aim target wins over the mouse direction.
                if (agent.controllerType == "Keyboard")
                {
                    if (aimTarget != null)
                    {
                        meleeContainerMovement.RotateToObject(aimTarget.gameObject);
                    }
                    else
                    {
                        meleeContainerMovement.RotateToMouseOffset(agent.agentCamera.actualCamera);
                    }
                }
                else
                {
                    // On a gamepad, an aim target wins in both branches. Without one, the
                    // container takes the target's z angle plus 90, or the gamepad weapon angle.
                    if (agent.target.AttackTowardTarget() == true)
                    {
                        if (aimTarget != null)
                        {
                            meleeContainerMovement.RotateToObject(aimTarget.gameObject);
                        }
                        else
                        {
                            meleeContainerTr.rotation = Quaternion.Euler(0, 0, agent.target.transform.eulerAngles.z + 90);
                        }
                    }
                    else
                    {
                        if (aimTarget != null)
                        {
                            meleeContainerMovement.RotateToObject(aimTarget.gameObject);
                        }
                        else
                        {
                            meleeContainerTr.rotation = Quaternion.Euler(0, 0, agent.gun.FindWeaponAngleGamepad());
                        }
                    }
                }
                // The agent's transform copies the container's angles so the body faces the swing.
                agent.tr.eulerAngles = meleeContainerTr.eulerAngles;
            }
            else
            {
                // Non-player or out-of-control agents aim at the object stored by
                // Attack(PlayfieldObject), which must not be null here.
                meleeContainerMovement.RotateToObject(attackObject.gameObject);
            }
            // Base lunge forces. LongLunge scales them by 1.5, giving 30, 60 and 120. specialLunge
            // instead sets all but punchForce to 400, so ChloroformHankie and StealingGlove still
            // lunge with 20.
            float punchForce = 20;
            float throwItemForce = 20;
            float shortMeleeForce = 40;
            float longMeleeForce = 80;
            
            if (specialLunge == true)
            {
                throwItemForce = 400;
                shortMeleeForce = 400;
                longMeleeForce = 400;
            }
            else
            {
                if (agent.statusEffects.hasTrait("LongLunge") == true)
                {
                    throwItemForce *= 1.5f;
                    shortMeleeForce *= 1.5f;
                    longMeleeForce *= 1.5f;
                }
            }

            // The scale is reset before the small-agent multiply so it cannot compound. Without
            // the reset, two swings would give 1.95 and then 2.925.
            meleeContainerTr.localScale = meleeScale;
            // Only a sprite x scale strictly between 0.65 and 0.67 counts as small. For example
            // 0.66 qualifies, while 0.65 and 0.67 do not.
            if (agent.agentSpriteTransform.localScale.x > 0.65f)
            {
                if (agent.agentSpriteTransform.localScale.x < 0.67f)
                {
                    meleeContainerTr.localScale = new Vector3(meleeContainerTr.localScale.x * diminutiveScale.x, meleeContainerTr.localScale.y * diminutiveScale.y, 1);
                }
            }

            // Each case sets the cooldown, animator speed and clip, and the default hitbox size
            // and offset that MeleeHitbox reads. Most also set the lunge, canMove, which body arms
            // to hide, the swing sound, the trail particles and the hit particle position. Any
            // name not listed uses the default branch.
            switch (attackItem.invItemName)
            {
                case "Fist":
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 5;
                    meleeContainerAnim.Play("Melee-Punch", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.16f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = 0;
                    // The Robot punches with the long force, 80, instead of 40.
                    if (agent.agentName == "Robot")
                    {
                        agent.movement.KnockForward(agent.tr.rotation, longMeleeForce, true);
                    }
                    else
                    {
                        agent.movement.KnockForward(agent.tr.rotation, shortMeleeForce, true);
                    }
                    canMove = false;
                    // If the special ability has its own melee texture, the fist swings with the
                    // first arm, because LateUpdate holds that ability in the second hand and
                    // hides the second arm. Otherwise Random.Range(0, 2) returns 0 or 1 and picks
                    // the arm to hide.
                    bool hideRealArm1 = true;
                    if (agent.inventory.equippedSpecialAbility != null)
                    {
                        if (agent.inventory.equippedSpecialAbility.specialMeleeTexture)
                        {
                            realArm1.enabled = false;
                            hideRealArm1 = false;
                        }
                    }
                    if (hideRealArm1)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            realArm1.enabled = false;
                        }
                        else
                        {
                            realArm2.enabled = false;
                        }
                    }
                    if (specialLunge == false)
                    {
                        gc.audioHandler.Play(agent, "SwingWeaponFist");
                    }
                    hitParticlesTr.localPosition = Vector3.zero;
                    break;
                // ChloroformHankie and StealingGlove lunge with punchForce, while Handcuffs uses
                // the short force. All three hide only the second body arm.
                case "ChloroformHankie":
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 5;
                    meleeContainerAnim.Play("Melee-Punch", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.16f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = 0;
                    agent.movement.KnockForward(agent.tr.rotation, punchForce, true);
                    canMove = false;
                    realArm2.enabled = false;
                    if (specialLunge == false)
                    {
                        gc.audioHandler.Play(agent, "SwingWeaponSmall");
                    }
                    hitParticlesTr.localPosition = Vector3.zero;
                    break;
                case "Handcuffs":
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 5;
                    meleeContainerAnim.Play("Melee-Punch", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.16f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = 0;
                    agent.movement.KnockForward(agent.tr.rotation, shortMeleeForce, true);
                    canMove = false;
                    realArm2.enabled = false;
                    if (specialLunge == false)
                    {
                        gc.audioHandler.Play(agent, "SwingWeaponSmall");
                    }
                    hitParticlesTr.localPosition = Vector3.zero;
                    break;
                case "StealingGlove":
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 5;
                    meleeContainerAnim.Play("Melee-Punch", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.16f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = 0;
                    agent.movement.KnockForward(agent.tr.rotation, punchForce, true);
                    canMove = false;
                    realArm2.enabled = false;
                    if (specialLunge == false)
                    {
                        gc.audioHandler.Play(agent, "SwingWeaponSmall");
                    }
                    hitParticlesTr.localPosition = Vector3.zero;
                    break;
                // Two-handed swings hide both body arms and set twoHandSwing. They also parent a
                // MeleeTrail effect to the hitbox at (-0.12, 0.12) and move the hit particles 0.3
                // up.
                case "Axe":
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 4;
                    meleeContainerAnim.Play("Melee-SwingShort", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.36f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
                    agent.movement.KnockForward(agent.tr.rotation, longMeleeForce, true);
                    canMove = false;
                    realArm1.enabled = false;
                    realArm2.enabled = false;
                    twoHandSwing = true;
                    if (specialLunge == false)
                    {
                        gc.audioHandler.Play(agent, "SwingWeaponLarge");
                    }
                    particles = gc.spawnerMain.SpawnParticleEffect("MeleeTrail", meleeHitbox.tr.position, 0);
                    particles.transform.SetParent(meleeHitbox.tr);
                    particles.transform.localPosition = new Vector3(-0.12f, 0.12f, 0);
                    hitParticlesTr.localPosition = new Vector3(0,  0.3f, 0);
                    break;
                case "BaseballBat":
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 4;
                    meleeContainerAnim.Play("Melee-SwingShort", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.36f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
                    agent.movement.KnockForward(agent.tr.rotation, longMeleeForce, true);
                    canMove = false;
                    realArm1.enabled = false;
                    realArm2.enabled = false;
                    twoHandSwing = true;
                    if (specialLunge == false)
                    {
                        gc.audioHandler.Play(agent, "SwingWeaponLarge");
                    }
                    particles = gc.spawnerMain.SpawnParticleEffect("MeleeTrail", meleeHitbox.tr.position, 0);
                    particles.transform.SetParent(meleeHitbox.tr);
                    particles.transform.localPosition = new Vector3(-0.12f, 0.12f, 0);
                    hitParticlesTr.localPosition = new Vector3(0, 0.3f, 0);
                    break;
                // Blowtorch sets no lunge, sound or trail, and leaves canMove and the hit particle
                // position as they were. Its hitbox is 0.24 tall with no offset.
                case "Blowtorch":
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 4;
                    meleeContainerAnim.Play("Melee-SwingShort", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.24f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = 0;
                    realArm1.enabled = false;
                    realArm2.enabled = false;
                    twoHandSwing = true;
                    break;
                // Chainsaw has no lunge and no trail, and it leaves canMove as it was.
                case "Chainsaw":
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 4;
                    meleeContainerAnim.Play("Melee-SwingShort", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.36f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
                    realArm1.enabled = false;
                    realArm2.enabled = false;
                    twoHandSwing = true;
                    if (specialLunge == false)
                    {
                        gc.audioHandler.Play(agent, "SwingWeaponLarge");
                    }
                    hitParticlesTr.localPosition = new Vector3(0, 0.3f, 0);
                    break;
                case "Crowbar":
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 4;
                    meleeContainerAnim.Play("Melee-SwingShort", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.36f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
                    agent.movement.KnockForward(agent.tr.rotation, longMeleeForce, true);
                    canMove = false;
                    realArm1.enabled = false;
                    realArm2.enabled = false;
                    twoHandSwing = true;
                    if (specialLunge == false)
                    {
                        gc.audioHandler.Play(agent, "SwingWeaponLarge");
                    }
                    particles = gc.spawnerMain.SpawnParticleEffect("MeleeTrail", meleeHitbox.tr.position, 0);
                    particles.transform.SetParent(meleeHitbox.tr);
                    particles.transform.localPosition = new Vector3(-0.12f, 0.12f, 0);
                    hitParticlesTr.localPosition = new Vector3(0, 0.3f, 0);
                    break;
                case "FlamingSword":
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 4;
                    meleeContainerAnim.Play("Melee-SwingShort", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.36f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
                    agent.movement.KnockForward(agent.tr.rotation, longMeleeForce, true);
                    canMove = false;
                    realArm1.enabled = false;
                    realArm2.enabled = false;
                    twoHandSwing = true;
                    if (specialLunge == false)
                    {
                        gc.audioHandler.Play(agent, "SwingWeaponLarge");
                    }
                    hitParticlesTr.localPosition = new Vector3(0, 0.3f, 0);
                    break;
                // FlamingHook, Jackhammer and KnockerMelee jump to the default punch settings, the
                // same as any unlisted name.
                case "FlamingHook":
                    goto default;
                case "Jackhammer":
                    goto default;
                // The knife plays its own clip and places the hit particles 0.3 along x rather
                // than up.
                case "Knife":
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 5;
                    meleeContainerAnim.Play("Melee-Knife", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.36f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = -0.02f;
                    agent.movement.KnockForward(agent.tr.rotation, shortMeleeForce, true);
                    canMove = false;
                    realArm1.enabled = false;
                    if (specialLunge == false)
                    {
                        gc.audioHandler.Play(agent, "SwingWeaponSmall");
                    }
                    hitParticlesTr.localPosition = new Vector3(0.3f, 0, 0);
                    break;
                case "KnockerMelee":
                    goto default;
                case "PlasmaSword":
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 4;
                    meleeContainerAnim.Play("Melee-SwingShort", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.36f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
                    agent.movement.KnockForward(agent.tr.rotation, longMeleeForce, true);
                    canMove = false;
                    realArm1.enabled = false;
                    realArm2.enabled = false;
                    twoHandSwing = true;
                    if (specialLunge == false)
                    {
                        gc.audioHandler.Play(agent, "SwingWeaponLarge");
                    }
                    particles = gc.spawnerMain.SpawnParticleEffect("MeleeTrail", meleeHitbox.tr.position, 0);
                    particles.transform.SetParent(meleeHitbox.tr);
                    particles.transform.localPosition = new Vector3(-0.12f, 0.12f, 0);
                    hitParticlesTr.localPosition = new Vector3(0, 0.3f, 0);
                    break;
                // PoliceBaton and, below, Wrench use the long swing but hide only the first body
                // arm, and run at speed 5 rather than 4.
                case "PoliceBaton":
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 5;
                    meleeContainerAnim.Play("Melee-SwingShort", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.36f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
                    agent.movement.KnockForward(agent.tr.rotation, longMeleeForce, true);
                    canMove = false;
                    realArm1.enabled = false;
                    if (specialLunge == false)
                    {
                        gc.audioHandler.Play(agent, "SwingWeaponLarge");
                    }
                    particles = gc.spawnerMain.SpawnParticleEffect("MeleeTrail", meleeHitbox.tr.position, 0);
                    particles.transform.SetParent(meleeHitbox.tr);
                    particles.transform.localPosition = new Vector3(-0.12f, 0.12f, 0);
                    hitParticlesTr.localPosition = new Vector3(0, 0.3f, 0);
                    break;
                case "Shovel":
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 4;
                    meleeContainerAnim.Play("Melee-SwingShort", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.36f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
                    agent.movement.KnockForward(agent.tr.rotation, longMeleeForce, true);
                    canMove = false;
                    realArm1.enabled = false;
                    realArm2.enabled = false;
                    twoHandSwing = true;
                    if (specialLunge == false)
                    {
                        gc.audioHandler.Play(agent, "SwingWeaponLarge");
                    }
                    particles = gc.spawnerMain.SpawnParticleEffect("MeleeTrail", meleeHitbox.tr.position, 0);
                    particles.transform.SetParent(meleeHitbox.tr);
                    particles.transform.localPosition = new Vector3(-0.12f, 0.12f, 0);
                    hitParticlesTr.localPosition = new Vector3(0, 0.3f, 0);
                    break;
                case "Sledgehammer":
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 4;
                    meleeContainerAnim.Play("Melee-SwingShort", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.36f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
                    agent.movement.KnockForward(agent.tr.rotation, longMeleeForce, true);
                    canMove = false;
                    realArm1.enabled = false;
                    realArm2.enabled = false;
                    twoHandSwing = true;
                    if (specialLunge == false)
                    {
                        gc.audioHandler.Play(agent, "SwingWeaponLarge");
                    }
                    particles = gc.spawnerMain.SpawnParticleEffect("MeleeTrail", meleeHitbox.tr.position, 0);
                    particles.transform.SetParent(meleeHitbox.tr);
                    particles.transform.localPosition = new Vector3(-0.12f, 0.12f, 0);
                    hitParticlesTr.localPosition = new Vector3(0, 0.3f, 0);
                    break;
                case "Sword":
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 4;
                    meleeContainerAnim.Play("Melee-SwingShort", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.36f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
                    agent.movement.KnockForward(agent.tr.rotation, longMeleeForce, true);
                    canMove = false;
                    realArm1.enabled = false;
                    realArm2.enabled = false;
                    twoHandSwing = true;
                    if (specialLunge == false)
                    {
                        gc.audioHandler.Play(agent, "SwingWeaponLarge");
                    }
                    particles = gc.spawnerMain.SpawnParticleEffect("MeleeTrail", meleeHitbox.tr.position, 0);
                    particles.transform.SetParent(meleeHitbox.tr);
                    particles.transform.localPosition = new Vector3(-0.12f, 0.12f, 0);
                    hitParticlesTr.localPosition = new Vector3(0, 0.3f, 0);
                    break;
                case "Wrench":
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 5;
                    meleeContainerAnim.Play("Melee-SwingShort", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.32f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = -0.04f;
                    agent.movement.KnockForward(agent.tr.rotation, longMeleeForce, true);
                    canMove = false;
                    realArm1.enabled = false;
                    if (specialLunge == false)
                    {
                        gc.audioHandler.Play(agent, "SwingWeaponLarge");
                    }
                    particles = gc.spawnerMain.SpawnParticleEffect("MeleeTrail", meleeHitbox.tr.position, 0);
                    particles.transform.SetParent(meleeHitbox.tr);
                    particles.transform.localPosition = new Vector3(-0.12f, 0.12f, 0);
                    hitParticlesTr.localPosition = new Vector3(0, 0.3f, 0);
                    break;
                // Punch settings with the short lunge, hiding the first body arm.
                default:
                    SetWeaponCooldown(1);
                    meleeContainerAnim.speed = 5;
                    meleeContainerAnim.Play("Melee-Punch", -1, 0);
                    meleeHitbox.boxColliderDefaultSizeX = 0.16f;
                    meleeHitbox.boxColliderDefaultSizeY = 0.16f;
                    meleeHitbox.boxColliderDefaultOffsetX = 0;
                    meleeHitbox.boxColliderDefaultOffsetY = 0;
                    agent.movement.KnockForward(agent.tr.rotation, shortMeleeForce, true);
                    canMove = false;
                    realArm1.enabled = false;
                    if (specialLunge == false)
                    {
                        gc.audioHandler.Play(agent, "SwingWeaponFist");
                    }
                    hitParticlesTr.localPosition = Vector3.zero;
                    break;
            }
            // This runs after the switch, so MeleeMobility overrides the canMove value of every
            // case.
            if (agent.statusEffects.hasTrait("MeleeMobility") == true)
            {
                canMove = true;
            }
            // The trail is scaled uniformly by the agent sprite's x scale; for example, 0.66 gives
            // (0.66, 0.66, 0.66).
            if (particles != null)
            {
                float particleScale = agent.spr.transform.localScale.x;
                particles.transform.localScale = new Vector3(particleScale, particleScale, particleScale);
            }
            // Copies the item's nonLethal flag into the inherited field for this swing.
            nonLethal = attackItem.nonLethal;
            // The speed is adjusted after the switch picks a base. With FastMelee, 4 becomes 5.
            // With specialLunge, 5 becomes 4 and FastMelee is ignored.
            if (specialLunge == true)
            {
                meleeContainerAnim.speed *= 0.8f;
            }
            else
            {
                if (agent.statusEffects.hasTrait("FastMelee") == true)
                {
                    meleeContainerAnim.speed *= 1.25f;
                }
            }
            // Records that player number isPlayer used a non-fist melee item.
            if (agent.isPlayer > 0)
            {
                if (attackItem.invItemName != "Fist")
                {
                    gc.stats.meleeUsed[agent.isPlayer] = true;
                }
            }
        }
    }

    /// <summary>
    /// Turns on the swing arms and item sprite for the chosen slot and marks the attack animation
    /// as playing. Only a weapon-slot swing hides the resting held item.
    /// </summary>
    public void ShowMelee(bool specialAbility)
    {
        InvItem shownItem = null;
        if (specialAbility == true)
        {
            shownItem = agent.inventory.equippedSpecialAbility;
        }
        else
        {
            shownItem = agent.inventory.equippedWeapon;
        }
        attackAnimPlaying = true;
        meshRendererMelee.enabled = true;
        meshRendererArm1.enabled = true;
        meshRendererArm2.enabled = true;
        if (specialAbility == false)
        {
            agent.agentHitboxScript.heldItem.GetComponent<Renderer>().enabled = false;
        }
        // Items with a special melee texture use the sprite named after the item plus "Melee" at
        // scale 1.5, and hide both swing arms.
        if (shownItem.specialMeleeTexture == true)
        {
            meleeSprite.SetSprite(meleeSprite.GetSpriteIdByName(shownItem.invItemName + "Melee"));
            meshRendererArm1.enabled = false;
            meshRendererArm2.enabled = false;
            meleeSprite.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        }
        else
        {
            // The item's own sprite shows unless the item is Fist, a throw is in progress, or a
            // special lunge uses a thrown or projectile item. In those cases only the arms show;
            // for example, a special lunge holding a WeaponProjectile hides the item sprite.
            if ((shownItem.invItemName != "Fist" && throwing == false) && (specialLunge == false || (shownItem.itemType != "WeaponThrown" && shownItem.itemType != "WeaponProjectile")))
            {
                meleeSprite.SetSprite(meleeSprite.GetSpriteIdByName(shownItem.invItemName));
                meleeSprite.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                meshRendererMelee.enabled = false;
                meleeSprite.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        // visibleMelee keeps the shown item until HideMelee clears it.
        visibleTime = 100;
        visibleMelee = shownItem;
    }

    /// <summary>
    /// Undoes ShowMelee. It hides the swing sprites and restores both body arms, except while a
    /// projectile weapon is equipped and no throw is in progress. It also clears twoHandSwing,
    /// visibleTime, visibleMelee and throwing.
    /// </summary>
    public void HideMelee()
    {
        //do not disable melee so that we can make it appear and dissapear
        meshRendererMelee.enabled = false;
        meshRendererArm1.enabled = false;
        meshRendererArm2.enabled = false;
        bool showArms = true;
        if (agent.inventory.equippedWeapon != null)
        {
            if (agent.inventory.equippedWeapon.itemType == "WeaponProjectile")
            {
                if (throwing == false)
                {
                    showArms = false;
                }
            }
        }
        if (showArms == true)
        {
            realArm1.enabled = true;
            realArm2.enabled = true;
        }
        twoHandSwing = false;
        visibleTime = 0;
        visibleMelee = null;
        throwing = false;
    }

    /// <summary>
    /// Decides whether a request may start a swing. For in-control players, interface state is
    /// checked first. Every agent then needs an item in the slot, must be alive, must have no
    /// cooldown, and must have canAttackAgain set; the menu must be closed and time not stopped.
    /// Only melee items, or any item during a special lunge, get through. A request during a
    /// playing animation is stored as a follow-up rather than started.
    /// </summary>
    public void CheckAttack(bool specialAbility)
    {
        //find if we are allowed to attack in any way
        bool canAttack = true;
        InvItem tempWeapon = null;
        if (specialAbility == true)
        {
            tempWeapon = agent.inventory.equippedSpecialAbility;
        }
        else
        {
            tempWeapon = agent.inventory.equippedWeapon;
        }
        // Interface checks apply only to players that are in control. Other agents skip straight
        // to the shared conditions.
        if (agent.isPlayer > 0 && agent.outOfControl == false)
        {
            // Hovering over an interface blocks keyboard players unless a special lunge is under
            // way. Gamepad players are not blocked by hovering.
            if ((mainGUI.overInterface == true || worldSpaceGUI.overInterface == true) && (specialLunge == false && agent.controllerType == "Keyboard"))
            {
                canAttack = false;
            }
            else
            {
                // Any open target view, object buttons, click blocker, interface, thrown-item
                // preview or operation blocks the attack for every controller type.
                if (mainGUI.showingTarget == true || worldSpaceGUI.openedObjectButtons == true || worldSpaceGUI.preventClicks == true || mainGUI.showingInterface == true || mainGUI.preventClicks == true || mainGUI.invInterface.thrownItem != null || agent.isOperating == true)
                {
                    canAttack = false;
                }
            }
        }
        if (canAttack == true)
        {
            // The last test passes when the game is not paused, or when freezeFrame differs from
            // -1. It uses the non-short-circuit |, so both sides are evaluated.
            if (tempWeapon != null && agent.dead == false && agent.weaponCooldown <= 0 && agent.melee.canAttackAgain == true && gc.mainGUI.menuGUI.onMenu == false && (Time.timeScale != 0 | gc.freezeFrame != -1))
            {
                if (agent.isPlayer > 0 == false || agent.mainGUI.showingTarget == false)
                {
                    if (tempWeapon.itemType == "WeaponMelee" || specialLunge == true)
                    {
                        // While the previous swing's animation plays, the request is stored
                        // together with its slot instead of starting a new swing.
                        if (attackAnimPlaying == true)
                        {
                            didAttackAgain = true;
                            didAttackAgainSpecial = specialAbility;
                        }
                        else
                        {
                            // The swing is started through agent.melee rather than directly on
                            // this instance.
                            agent.melee.Attack(specialAbility);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each frame after the animations, it places the container just in front of or behind the
    /// agent sprite in depth. It then sets, in this order, the second-hand thrown item, the
    /// first-hand weapon and the second-hand special ability, along with the matching body arms.
    /// </summary>
    protected override void LateUpdate()
    {
        if (agent.dead == true)
        {
            // Disabling the component stops Unity from calling LateUpdate until something enables
            // it again.
            enabled = false;
            agent.agentHitboxScript.heldItemWBRenderer.enabled = false; //can't always do this or else both items disappear with certain attack animations
        }
        else
        {
            if (agent.brain.active == true)
            {
                //z sort
                if (meleeContainerTr.eulerAngles.z >= 22.5f)
                {
                    if (meleeContainerTr.eulerAngles.z < 202.5f)
                    {
                        meleeContainerTr.position = new Vector3(meleeContainerTr.position.x, meleeContainerTr.position.y, agent.spr.transform.position.z + 0.0001f);
                    }
                    else
                    {
                        meleeContainerTr.position = new Vector3(meleeContainerTr.position.x, meleeContainerTr.position.y, agent.spr.transform.position.z - 0.0001f);
                    }
                }
                else
                {
                    meleeContainerTr.position = new Vector3(meleeContainerTr.position.x, meleeContainerTr.position.y, agent.spr.transform.position.z - 0.0001f);
                }
                if (agent.inventory.equippedWeapon != null)
                {
                    // The second hand shows the equipped weapon's sprite when a thrown weapon is
                    // resting and no throw is running, or when a special lunge uses a non-melee
                    // weapon.
                    if ((agent.inventory.equippedWeapon.itemType == "WeaponThrown" && attackAnimPlaying == false && throwing == false) || (agent.inventory.equippedWeapon.itemType != "WeaponMelee" && specialLunge == true))
                    {
                        // During a special lunge, the first body arm is left as the swing set it.
                        if (specialLunge == false)
                        {
                            realArm1.enabled = true;
                        }
                        agent.agentHitboxScript.heldItem2Renderer.enabled = true;
                        // TossItem is drawn with the objectRealsMaterial at full scale, while
                        // other thrown items use heldItemScale (0.7).
                        if (agent.inventory.equippedWeapon.invItemName == "TossItem")
                        {
                            agent.agentHitboxScript.heldItem2Renderer.sharedMaterial = gc.spawnerMain.objectRealsMaterial;
                            agent.agentHitboxScript.heldItem2.scale = Vector3.one;
                        }
                        else
                        {
                            agent.agentHitboxScript.heldItem2.scale = heldItemScale;
                        }
                        agent.agentHitboxScript.heldItem2.SetSprite(agent.inventory.equippedWeapon.spriteName);
                    }
                    else
                    {
                        agent.agentHitboxScript.heldItem2Renderer.enabled = false;
                    }
                    
                    // The first hand shows the weapon when a melee weapon is resting or being
                    // thrown, or when a projectile weapon is equipped with no gun drawn.
                    if ((agent.inventory.equippedWeapon.itemType == "WeaponMelee" && (attackAnimPlaying == false || throwing == true)) || (agent.inventory.equippedWeapon.itemType == "WeaponProjectile" && agent.gun.visibleGun == null))
                    {
                        if (agent.inventory.equippedWeapon.invItemName != "Fist")
                        {
                            agent.agentHitboxScript.heldItemRenderer.enabled = true;
                            // In whole-body mode 1, the same sprite is mirrored onto the
                            // whole-body renderer.
                            if (agent.agentHitboxScript.wholeBodyMode == 1 && agent.dead == false)
                            {
                                agent.agentHitboxScript.heldItemWBRenderer.enabled = true;
                            }
                            //set up weapon in hand
                            if (agent.inventory.equippedWeapon.specialMeleeTexture == true)
                            {
                                agent.agentHitboxScript.heldItem.SetSprite(meleeSprite.GetSpriteIdByName(agent.inventory.equippedWeapon.invItemName + "Melee"));
                                if (agent.agentHitboxScript.wholeBodyMode == 1 && agent.dead == false)
                                {
                                    agent.agentHitboxScript.heldItemWB.SetSprite(meleeSprite.GetSpriteIdByName(agent.inventory.equippedWeapon.invItemName + "Melee"));
                                }
                                realArm1.enabled = false;
                            }
                            else
                            {
                                agent.agentHitboxScript.heldItem.SetSprite(meleeSprite.GetSpriteIdByName(agent.inventory.equippedWeapon.invItemName));
                                if (agent.agentHitboxScript.wholeBodyMode == 1)
                                {
                                    agent.agentHitboxScript.heldItemWB.SetSprite(meleeSprite.GetSpriteIdByName(agent.inventory.equippedWeapon.invItemName));
                                }
                                realArm1.enabled = true;
                            }
                            Transform itemTransf;
                            itemTransf = agent.agentHitboxScript.heldItemTR;
                            // Projectile offsets: Pistol uses (0.12, 0.02), MachineGun uses (0.08,
                            // 0.02), and any other uses (0.16, 0.08).
                            if (agent.inventory.equippedWeapon.itemType == "WeaponProjectile")
                            {
                                float xOffset;
                                float yOffset;
                                switch(agent.inventory.equippedWeapon.invItemName)
                                {
                                    case "Pistol":
                                        xOffset = 0.12f;
                                        yOffset = 0.02f;
                                        break;
                                    case "MachineGun":
                                        xOffset = 0.08f;
                                        yOffset = 0.02f;
                                        break;
                                    default:
                                        xOffset = 0.16f;
                                        yOffset = 0.08f;
                                        break;
                                }

                                // Facing SW or W mirrors the item. For example, a Pistol facing W
                                // sits at (-0.12, -0.02), turned 65 degrees with x scale -1; other
                                // directions place it at (0.12, -0.02), turned 295 degrees with
                                // scale 1.
                                if (agent.playerDir == "SW" || agent.playerDir == "W")
                                {
                                    itemTransf.localPosition = new Vector3(-xOffset, -yOffset, arm1Tr.localPosition.z + 0.00001f);
                                    itemTransf.localEulerAngles = new Vector3(0, 0, 65);
                                    itemTransf.localScale = new Vector3(-1, 1, 1);
                                }
                                else
                                {
                                    itemTransf.localPosition = new Vector3(xOffset, -yOffset, arm1Tr.localPosition.z + 0.00001f);
                                    itemTransf.localEulerAngles = new Vector3(0, 0, 295);
                                    itemTransf.localScale = new Vector3(1, 1, 1);
                                }
                            }
                            else
                            {
                                // A melee weapon's world rotation is zeroed so it does not turn
                                // with the body.
                                itemTransf.eulerAngles = new Vector3(0, 0, 0);
                                if (agent.inventory.equippedWeapon.specialMeleeTexture == true)
                                {
                                    // Special-texture melee weapons sit at the arm's origin at
                                    // scale 1.5. Plain ones end at (0, 0.16) at scale 1.
                                    itemTransf.localPosition = new Vector3(0, 0, arm1Tr.localPosition.z + 0.00001f);
                                    itemTransf.localScale = new Vector3(1.5f, 1.5f, 1);
                                }
                                else
                                {
                                    itemTransf.localPosition = new Vector3(0.12f, 0.08f, arm1Tr.localPosition.z + 0.00001f); //hold away from body
                                    itemTransf.localPosition = new Vector3(0, 0.16f, arm1Tr.localPosition.z + 0.00001f); //hold away from body
                                    itemTransf.localScale = new Vector3(1, 1, 1);
                                }
                            }
                            // For a small agent, the held item is scaled by 1.5 and, unless it is
                            // a projectile, raised by 0.08. For example, a plain melee weapon
                            // moves from (0, 0.16) to (0, 0.24) at scale 1.5, and a
                            // special-texture one goes from scale 1.5 to 2.25.
                            if (agent.agentSpriteTransform.localScale.x > 0.65f)
                            {
                                if (agent.agentSpriteTransform.localScale.x < 0.67f)
                                {
                                    itemTransf.localScale = new Vector3(itemTransf.localScale.x * diminutiveScale.x, itemTransf.localScale.y * diminutiveScale.y, 1);
                                    if (agent.inventory.equippedWeapon.itemType != "WeaponProjectile")
                                    {
                                        itemTransf.localPosition = new Vector3(itemTransf.localPosition.x, itemTransf.localPosition.y + 0.08f, itemTransf.localPosition.z); //hold away from body
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Fist has no held sprite, so the first body arm is shown instead.
                            agent.agentHitboxScript.heldItemRenderer.enabled = false;
                            realArm1.enabled = true;
                        }
                    }
                    else
                    {
                        // During an attack, the resting weapon is hidden unless the current swing
                        // uses the special ability or no swing has happened yet.
                        if (invItem != agent.inventory.equippedSpecialAbility && invItem != null)
                        {
                            agent.agentHitboxScript.heldItemRenderer.enabled = false;
                        }
                        if (agent.inventory.equippedWeapon != null)
                        {
                            // A projectile weapon's held sprite stays hidden here, for example
                            // while its gun is drawn.
                            if (agent.inventory.equippedWeapon.itemType == "WeaponProjectile")
                            {
                                agent.agentHitboxScript.heldItemRenderer.enabled = false;
                            }
                        }
                    }
                }
                // With a special ability equipped, the second hand shows either the thrown
                // weapon's position or the special ability's own melee texture.
                if (agent.inventory.equippedSpecialAbility != null)
                {
                    if (agent.inventory.equippedWeapon.itemType == "WeaponThrown")
                    {
                        // A thrown weapon in the second hand ends at (0, 0.32) for TossItem and
                        // (0, 0.16) otherwise. Its scale is 1, or 1.5 for a small agent.
                        Transform itemTransf = agent.agentHitboxScript.heldItem2TR;
                        itemTransf.localPosition = new Vector3(0.12f, 0.08f, arm2Tr.localPosition.z + 0.00001f);
                        if (agent.inventory.equippedWeapon.invItemName == "TossItem")
                        {
                            itemTransf.localPosition = new Vector3(0, 0.32f, arm2Tr.localPosition.z + 0.00001f);
                        }
                        else
                        {
                            itemTransf.localPosition = new Vector3(0, 0.16f, arm2Tr.localPosition.z + 0.00001f);
                        }
                        
                        itemTransf.localScale = new Vector3(1, 1, 1);
                        if (agent.agentSpriteTransform.localScale.x > 0.65f)
                        {
                            if (agent.agentSpriteTransform.localScale.x < 0.67f)
                            {
                                itemTransf.localScale = new Vector3(itemTransf.localScale.x * diminutiveScale.x, itemTransf.localScale.y * diminutiveScale.y, 1);
                            }
                        }
                        agent.agentHitboxScript.heldItemRenderer.enabled = false; //make sure weapon in other hand is not showing
                    }
                    else if (agent.inventory.equippedSpecialAbility.specialMeleeTexture == true)
                    {
                        // A special-texture melee ability shows when no attack is playing, or when
                        // the current one-handed swing uses another item, or during a throw. It is
                        // also held back while a projectile weapon's gun is drawn.
                        if (agent.inventory.equippedSpecialAbility.itemType == "WeaponMelee")
                        {
                            if (attackAnimPlaying == false || (invItem != agent.inventory.equippedSpecialAbility && twoHandSwing == false) || throwing == true)
                            {
                                if ((agent.inventory.equippedWeapon.itemType == "WeaponProjectile") == false || agent.gun.visibleGun == null)
                                {
                                    agent.agentHitboxScript.heldItem2Renderer.enabled = true;
                                    if (agent.inventory.equippedSpecialAbility.specialMeleeTexture == true)
                                    {
                                        if (agent.inventory.equippedWeapon.itemType != "WeaponThrown")
                                        {
                                            agent.agentHitboxScript.heldItem2.SetSprite(meleeSprite.GetSpriteIdByName(agent.inventory.equippedSpecialAbility.invItemName + "Melee"));
                                            // The special ability's own sprite replaces the second
                                            // body arm.
                                            realArm2.enabled = false;
                                        }
                                    }
                                    else
                                    {
                                        agent.agentHitboxScript.heldItem2.SetSprite(meleeSprite.GetSpriteIdByName(agent.inventory.equippedSpecialAbility.invItemName));
                                        realArm2.enabled = true;
                                    }
                                    Transform itemTransf = agent.agentHitboxScript.heldItem2TR;
                                    itemTransf.eulerAngles = new Vector3(0, 0, 0); //don't rotate weapons as we can't see their full sprite
                                    if (agent.inventory.equippedSpecialAbility.specialMeleeTexture == true)
                                    {
                                        // The special-texture sprite sits at the arm's origin at
                                        // scale 1.5.
                                        itemTransf.localPosition = new Vector3(0, 0, arm2Tr.localPosition.z + 0.00001f);
                                        itemTransf.localScale = new Vector3(1.5f, 1.5f, 1);
                                    }
                                    else
                                    {
                                        itemTransf.localPosition = new Vector3(0.12f, 0.08f, arm2Tr.localPosition.z + 0.00001f); //hold away from body
                                        itemTransf.localPosition = new Vector3(0, 0.16f, arm2Tr.localPosition.z + 0.00001f); //hold away from body
                                        itemTransf.localScale = new Vector3(1, 1, 1);
                                    }
                                }
                                else
                                {
                                    // With the gun drawn, the second hand shows neither the
                                    // ability nor the body arm.
                                    agent.agentHitboxScript.heldItem2Renderer.enabled = false;
                                    realArm2.enabled = false;
                                }
                            }
                            else
                            {
                                // During a two-handed swing, or one made with this ability, the
                                // second-hand sprite and the body arm are both hidden.
                                agent.agentHitboxScript.heldItem2Renderer.enabled = false;
                                realArm2.enabled = false;
                            }
                        }
                        else
                        {
                            // An ability that is not a melee item is never drawn in the second
                            // hand, and that body arm stays hidden.
                            agent.agentHitboxScript.heldItem2Renderer.enabled = false;
                            realArm2.enabled = false;
                        }
                    }
                }
            }
        }
    }
}

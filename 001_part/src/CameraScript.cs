/*
 * Moves a Unity camera rig each frame. It first picks a spot for a helper object: the player, an
 * interaction object, an open chest, a cinematic focus, or the midpoint between two co-op players.
 * The parent container then eases toward that helper, or toward the gamepad aim target, and the
 * tk2d zoom eases toward zoomLevel. One script drives a shared camera and two split cameras; Awake
 * binds each to its own helpers, player and target, and Start finds all three so any of them can
 * switch between shared and split views. Targeter steers a gamepad player's aim target from the
 * right stick, and RevertTarget snaps it back to the agent. Shake and bump offsets are applied on
 * top.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Awake only fills in helpers, player and target when the GameObject is named "Camera",
/// "CameraS1", or "CameraS2" (the last only in co-op). Any other name leaves cameraHelper null, and
/// Awake then dereferences it.
/// </summary>
public class CameraScript : MonoBehaviour {
    /// <summary>
    /// Scales how fast ScreenShake counts shakeTime down. At 1, a shake lasts its given time in
    /// real seconds.
    /// </summary>
    public float decreaseFactor = 1f;
    public float followSpeed = 1f;
    public float minZoomSpeed = 20f;
    public float maxZoomSpeed = 40f;
    public float maxZoomFactor = 0.6f;

    GameController gc;

    public Movement movement;
    public MainGUI mainGUI;
    public WorldSpaceGUI worldSpaceGUI;

    /// <summary>
    /// These are the shared camera and the two split cameras. Start finds them through their
    /// containers' first children, and the split pair only in co-op. Whichever instance is running
    /// Update uses them to activate and deactivate the others.
    /// </summary>
    public CameraScript cameraScript;
    public CameraScript cameraScriptS1;
    public CameraScript cameraScriptS2;

    /// <summary>
    /// This is the point the container eases toward whenever the camera is not following the
    /// gamepad target. The branches in Update, and Targeter for gamepads, reposition it every
    /// frame.
    /// </summary>
    public GameObject cameraHelper;
    public GameObject cameraHelperS1;
    public GameObject cameraHelperS2;

    /// <summary>
    /// A scratch transform used by the bump code. It is placed on the container, turned, and pushed
    /// back, and the container then copies its position.
    /// </summary>
    public GameObject bumpHelper;
    public GameObject bumpHelperS1;
    public GameObject bumpHelperS2;
    /// <summary>
    /// This is the agent whose menus, interactions and controller decide where this camera looks.
    /// The shared camera uses player 1, and each split camera uses its own player.
    /// </summary>
    public Agent playerAgent;
    public GameObject otherObject;

    public Movement cameraHelperMovement;
    public Movement bumpHelperMovement;

    public  Camera originalCamera;    
    public  tk2dCamera actualCamera;
    public tk2dCamera worldSpaceCamera;
    /// <summary>
    /// Rigidbody on the parent container. Its transform is what actually travels through the level,
    /// while this camera's local position holds only the shake offset.
    /// </summary>
    public Rigidbody2D containerRigidbody;

    
    public Transform tr;
    /// <summary>
    /// Child of the container named "ShakeHelper". It serves as a scratch transform for turning a
    /// random angle into a unit offset.
    /// </summary>
    public Transform shakeHelper;
    public GameObject go;
    public UnityEngine.UI.Image dividerImage;

    public Vector3 lastPosition;

    public Transform targetTr;
    public Movement targetMovement;
    public bool followTarget;
    /// <summary>
    /// Point the camera follows when an item is being thrown or the GUI target is shown. Targeter
    /// sets it each frame, and Update reads it.
    /// </summary>
    public Vector3 targetHelperItemPos;

    public Light2D.LightingSystem lightingSystem;

    /// <summary>
    /// While positive, Update follows with a fixed 0.1 lerp fraction and counts this value down by
    /// deltaTime.
    /// </summary>
    public float fastLerpTime;

    /// <summary>
    /// Set while the stick moves the target in showingTarget mode. The next idle frame outside that
    /// mode clears it and calls RevertTarget once.
    /// </summary>
    public bool justTargetedWithGamepad;
    /// <summary>
    /// These track, per player index, whether the reticle has come back within 1 unit of its agent.
    /// They control the reticle fade and whether the throw marker is hidden.
    /// </summary>
    public bool targetHome1;
    public bool targetHome2;

    /// <summary>
    /// Goal zoom factor. Update eases actualCamera.ZoomFactor toward it at zoomSpeed per 60 fps
    /// frame.
    /// </summary>
    public float zoomLevel;
    public float cameraOffset;
    /// <summary>
    /// Caps how far the helper is pushed ahead of the player: 2 units, or 4 on split cameras during
    /// far interactions.
    /// </summary>
    int cameraMaxDist;
    /// <summary>
    /// Set to 0.1 here, but Update declares a local with the same name and uses that instead.
    /// </summary>
    public float cameraSpeed;
    public float zoomSpeed;
    /// <summary>
    /// Generation counter for shakes. Each new ScreenShake increments it, which makes any older
    /// coroutine's loop condition fail so only the newest shake moves the camera.
    /// </summary>
    public int shakeNum;
    /// <summary>
    /// Remaining shake time. It doubles as the amplitude scale, so the shake fades linearly to
    /// zero.
    /// </summary>
    public float shakeTime;
    /// <summary>
    /// Remaining bump time in seconds, converted from frames by StartScreenBump.
    /// </summary>
    float bumpTime;
    bool bumping;
    int bumpAmount;
    Agent bumpAgent;

    // Use this for initialization
    void Awake() {
        // The game controller must exist before this Awake. Almost every method reads mode flags,
        // players, and settings from it.
        gc = GameController.gameController;

        // The camera must be a child of a GameObject with a Rigidbody2D. That parent is the
        // container Update moves.
        containerRigidbody = transform.parent.GetComponent<Rigidbody2D>();
        movement = GetComponent<Movement>();
        actualCamera = GetComponent<tk2dCamera>();
        // The second child of this camera carries the world-space tk2dCamera. Update copies the
        // main zoom onto it every frame.
        worldSpaceCamera = transform.GetChild(1).GetComponent<tk2dCamera>();
        originalCamera = GetComponent<Camera>();
        // ShakeHelper is looked up on the container, not on the camera.
        shakeHelper = containerRigidbody.transform.FindChild("ShakeHelper").transform;

        dividerImage = GameObject.Find("Divider").GetComponent<UnityEngine.UI.Image>();
        // The split-screen divider starts hidden. Update enables it only while split screen is
        // active.
        dividerImage.enabled = false;

        targetHome1 = true;
        targetHome2 = true;

        zoomLevel = 1f;        
        cameraOffset = 0f;        
        cameraMaxDist = 2;
        cameraSpeed = 0.1f;
        // In co-op, the shared camera eases zoom at 0.05 per frame. Split cameras and
        // single-player cameras use 0.1.
        if (gc.coopMode && name != "CameraS1" && name != "CameraS2") {
            zoomSpeed = 0.05f;
        } else {
            zoomSpeed = 0.1f;
        }

        if (name == "Camera") {            
            cameraHelper = GameObject.Find("CameraHelper");
            bumpHelper = GameObject.Find("CameraBumpHelper");
            playerAgent = gc.playerAgent;
            // In co-op, the shared camera registers as both players' camera until a split
            // reassigns them.
            gc.playerAgent.agentCamera = this;
            if (gc.coopMode) {
                gc.playerAgent2.agentCamera = this;
            }
            targetTr = GameObject.Find("Target1").transform;
            targetMovement = targetTr.GetComponent<Movement>();

        } else if (name == "CameraS1") {
            cameraHelper = GameObject.Find("CameraHelperS1");
            bumpHelper = GameObject.Find("CameraBumpHelperS1");
            playerAgent = gc.playerAgent;
            playerAgent.agentCamera = this;

            // Split cameras start at zoom 0.8, except in co-op with the "Split" mode setting,
            // where the default of 1 stays.
            if (!gc.coopMode || gc.sessionDataBig.splitScreenMode != "Split") {
                zoomLevel = 0.8f;
                actualCamera.ZoomFactor = 0.8f;
            }
            targetTr = GameObject.Find("Target1").transform;
            targetMovement = targetTr.GetComponent<Movement>();

        } else if (name == "CameraS2" && gc.coopMode) {            
            cameraHelper = GameObject.Find("CameraHelperS2");
            bumpHelper = GameObject.Find("CameraBumpHelperS2");
            playerAgent = gc.playerAgent2;
            playerAgent.agentCamera = this;

            if (!gc.coopMode || gc.sessionDataBig.splitScreenMode != "Split") {
                zoomLevel = 0.8f;
                actualCamera.ZoomFactor = 0.8f;
            }
            targetTr = GameObject.Find("Target2").transform;
            targetMovement = targetTr.GetComponent<Movement>();            
        }
        
        cameraHelperMovement = cameraHelper.GetComponent<Movement>();
        lightingSystem = GetComponent<Light2D.LightingSystem>();
        // Applies the current lighting setting once at startup. Other code can call SetLighting
        // again after changing it.
        SetLighting();        
    }

    // Use this for initialization
    void Start() {
        go = gameObject;
        tr = transform;
        // bumpHelper is set in Awake, so its Movement is read only after every Awake has run.
        bumpHelperMovement = bumpHelper.GetComponent<Movement>();

        otherObject = gc.playerAgent.gameObject;
        // The shared camera is always found, even when this is a split camera. The split pair is
        // fetched only in co-op, matching Update, which touches them only inside its co-op block.
        cameraScript = GameObject.Find("CameraContainer").transform.GetChild(0).GetComponent<CameraScript>();

        if (gc.coopMode) {
            cameraScriptS1 = GameObject.Find("CameraContainerS1").transform.GetChild(0).GetComponent<CameraScript>();
            cameraScriptS2 = GameObject.Find("CameraContainerS2").transform.GetChild(0).GetComponent<CameraScript>();
        }
    }

    /// <summary>
    /// A new shake starts only if the current one has under 0.2 seconds left, or the new one is
    /// longer than 0.3. For example, with 0.5 left, a 0.2 request is ignored but a 0.4 request
    /// replaces it.
    /// </summary>
    public void StartScreenShake(float time, float offset) {
        if (shakeTime < .2 || time > 0.3) {
            StartCoroutine(ScreenShake(time, offset));
        }
    }

    /// <summary>
    /// The shake does nothing while the controller's shake setting is disabled. Otherwise it claims
    /// the newest generation and runs until its time is spent or a newer shake takes over.
    /// </summary>
    IEnumerator ScreenShake(float time, float offset) {
        if (!gc.screenShakeDisabled) {
            shakeTime = time;
            shakeNum++;
            int myShakeNum = shakeNum;
            while (shakeTime > 0 && shakeNum == myShakeNum) {
                // While paused (timeScale 0), the loop only waits. This freezes the shake and also
                // avoids dividing by zero below.
                if (Time.timeScale != 0) {
                    // Resetting, turning to a random whole degree, and stepping one unit along
                    // local up leaves shakeHelper at a random point on the unit circle.
                    shakeHelper.localPosition = Vector2.zero;
                    shakeHelper.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
                    shakeHelper.Translate(Vector2.up * 1f, Space.Self);
                    // The offset is the random direction times offset times shakeTime times 0.01.
                    // With offset 20 and 0.5 seconds left, the camera moves 0.1 units.
                    tr.localPosition = shakeHelper.localPosition * offset * shakeTime * 0.01f;
                    // World z is forced back to -10 after the local offset is applied.
                    Vector3 temp = new Vector3(tr.position.x, tr.position.y, -10);
                    tr.position = temp;
                    // deltaTime is divided by timeScale so the countdown runs in real time. At
                    // timeScale 0.5, a 0.008-second scaled frame counts as 0.016.
                    shakeTime = shakeTime - (Time.deltaTime * decreaseFactor * (1 / Time.timeScale));
                }
                yield return null;
            }
        }
    }

    /// <summary>
    /// "Full" turns on the 2D lighting system and calls its ambient loop. "Med" only turns it off.
    /// Any other value turns it off and sets scene ambient light to white.
    /// </summary>
    public void SetLighting() {        
        if (gc.lightingType == "Full") {
            lightingSystem.enabled = true;
            lightingSystem.LoopAmbientLight(1);
        } else if (gc.lightingType == "Med") {
            lightingSystem.enabled = false;
        } else {            
            lightingSystem.enabled = false;
            RenderSettings.ambientLight = Color.white;
        }
    }

    /// <summary>
    /// Records a bump for Update to apply. The total is given in 60 fps frames, so 6 becomes 0.1
    /// seconds, and the offset in hundredths of a unit. Nothing is recorded while screen shake is
    /// disabled.
    /// </summary>
    public void StartScreenBump(float bumpTimeTotal, int bumpOffset, Agent myAgent) {
        if (!gc.screenShakeDisabled) {
            bumping = true;
            bumpAgent = myAgent;
            bumpTime = bumpTimeTotal / 60f;
            bumpAmount = bumpOffset;
        }
    }

    IEnumerator ScreenBump(int bumpTime, int bumpOffset, int angle) {
        bumpAmount = bumpOffset;
        yield return new WaitForSeconds(0.0001f);

        yield return new WaitForSeconds(bumpTime / 60f);
    }

    /// <summary>
    /// Runs each frame for every gamepad agent this camera serves; keyboard agents are skipped
    /// entirely. It picks the reticle sprite and, when the GUI target is shown, selects the nearest
    /// eligible object. It also turns the agent's target from the right stick, places target and
    /// reticle, sets the reticle's fade, and writes targetHelperItemPos for Update to follow.
    /// </summary>
    public void Targeter(Agent myAgent) {
        bool foundObject = false;
        // The reticle scale resets to 1 every call. It is enlarged to 2 only below, while
        // highlighting target objects.
        myAgent.targetImage.tr.localScale = Vector3.one;
        if (myAgent.controllerType != "Keyboard") {
            // Sprite priority: a thrown item's own sprite, then the GUI target sprites
            // (highlighted or plain), then the default "Target". targetOffset is 1 for the first
            // two cases and 0 otherwise.
            if (myAgent.mainGUI.invInterface.thrownItem != null) {
                myAgent.targetImage.spr.SetSprite(myAgent.targetImage.spr.GetSpriteIdByName(myAgent.mainGUI.invInterface.thrownItem.spriteName));
                myAgent.target.targetOffset = 1f;
            } else if (myAgent.mainGUI.showingTarget) {
                if (!myAgent.mainGUI.invInterface.cursorHighlight) {
                    myAgent.targetImage.spr.SetSprite(myAgent.targetImage.spr.GetSpriteIdByName("Target2"));
                    myAgent.mainGUI.invInterface.cursorTextBackgroundImage2.color = myAgent.mainGUI.invInterface.backgroundColorRed;
                } else {
                    myAgent.targetImage.spr.SetSprite(myAgent.targetImage.spr.GetSpriteIdByName("TargetHighlight"));
                    myAgent.mainGUI.invInterface.cursorTextBackgroundImage2.color = myAgent.mainGUI.invInterface.backgroundColorGreen;
                }
                myAgent.target.targetOffset = 1f;
                // Starts the search distance above any real distance, so the first eligible object
                // in range becomes the closest.
                float closestDistance = 100000;
                foreach (System.Collections.Generic.KeyValuePair<int, PlayfieldObject> playfieldObject in gc.playfieldObjectDic) {
                    PlayfieldObject p = playfieldObject.Value;
                    bool targetObj = false;
                    if (myAgent.mainGUI.targetObject != null) {
                        if (myAgent.mainGUI.invInterface.cursorHighlightTargetObjects) {
                            myAgent.targetImage.tr.localScale = new Vector3(2f, 2f, 1.0f);
                        }
                        // Eligibility is decided by the GUI's target object or target item. If
                        // neither is set, no object is eligible.
                        if (myAgent.mainGUI.targetObject.TargetObject(p, string.Empty)) {
                            targetObj = true;
                        }
                    } else if (myAgent.mainGUI.targetItem != null) {
                        if (myAgent.mainGUI.invInterface.cursorHighlightTargetObjects) {
                            myAgent.targetImage.tr.localScale = new Vector3(2f, 2f, 1.0f);
                        }
                        if (myAgent.mainGUI.targetItem.TargetObject(p, string.Empty)) {
                            targetObj = true;
                        }
                    }
                    if (myAgent.targetImage == null) {
                        targetObj = false;
                    }
                    if (targetObj) {
                        float distance = Vector2.Distance(myAgent.targetImage.tr.position, p.tr.position);
                        // Only objects within 0.64 units of the reticle can be selected. A closer
                        // one replaces the current pick and skips the un-highlight below; every
                        // other eligible object has its highlight turned off.
                        if (distance < 0.64f) {
                            if (distance < closestDistance) {
                                myAgent.target.playfieldObject = p;
                                foundObject = true;
                                closestDistance = distance;
                                continue;
                            }
                        }
                        p.objectSprite.SetHighlight("Off", myAgent);
                    }
                }
            } else {
                myAgent.targetImage.spr.SetSprite(myAgent.targetImage.spr.GetSpriteIdByName("Target"));
                myAgent.target.targetOffset = 0f;
            }

            // The selection survives only while the highlight sprite is shown. With the plain
            // target sprite, playfieldObject is cleared.
            if (myAgent.targetImage.spr.CurrentSprite.name != "TargetHighlight") {
                myAgent.target.playfieldObject = null;
            }
            string xvalue = string.Empty;
            string yvalue = string.Empty;
            if (myAgent.isPlayer == 1) {
                xvalue = "Joy1 Axis 4";
                yvalue = "Joy1 Axis 5";
            } else if (myAgent.isPlayer == 2) {
                if (gc.playerAgent.controllerType == "Keyboard") {
                    xvalue = "Joy1 Axis 4";
                    yvalue = "Joy1 Axis 5";
                } else {
                    xvalue = "Joy2 Axis 4";
                    yvalue = "Joy2 Axis 5";
                }
            }
            // The camera helper starts on the agent and is pushed by twice the stick deflection.
            // Full stick right moves it 2 units right.
            cameraHelperMovement.SetPositionToObject(myAgent.gameObject);
            // The Rewired player index is isPlayer minus 1, so isPlayer must be 1 or 2.
            float topX = gc.playerControl.rewiredPlayer[myAgent.isPlayer - 1].GetAxis("AimXJ");
            float topY = gc.playerControl.rewiredPlayer[myAgent.isPlayer - 1].GetAxis("AimYJ");
            cameraHelper.transform.position = new Vector3(cameraHelper.transform.position.x + topX * 2f, cameraHelper.transform.position.y + topY * 2f, cameraHelper.transform.position.z);

            Vector2 pos = new Vector2(topX, topY);
            followTarget = true;
            float offset = 0.19f;
            // Applies a 0.19 dead zone and rescales the rest to the 0 to 1 range. Raw 0.595
            // becomes (0.595 − 0.19) / 0.81 = 0.5. Input is also zeroed while buttons are blocked.
            if (pos.magnitude < offset || gc.playerControl.cantPressButtons) {
                pos = Vector2.zero;
            } else {
                pos = pos.normalized * ((pos.magnitude - offset) / (1f - offset));
            }
            // Atan2(x, y) measures the angle clockwise from up. Rotating by minus that angle makes
            // the target's local up follow the stick: stick right gives π/2, so the rotation is
            // −90 and up points right.
            float angle = Mathf.Atan2(pos.x, pos.y);

            if (!myAgent.mainGUI.showingTarget) {
                // Outside target mode, the target is rebuilt from the agent every frame.
                // Continuity comes from curTargetDistance, which is stored at the end and fed back
                // into the Lerp calls below.
                myAgent.target.tr.position = new Vector3(myAgent.tr.position.x, myAgent.tr.position.y, myAgent.target.tr.position.z);
            }
            targetHelperItemPos = new Vector3(myAgent.tr.position.x, myAgent.tr.position.y, myAgent.target.tr.position.z);
            // The rescaled magnitude is tested against 0.19 again, so the aim turns only when raw
            // deflection is at least about 0.344.
            if (pos.magnitude >= offset) {
                myAgent.target.tr.rotation = Quaternion.Euler(0, 0, -angle * Mathf.Rad2Deg);
            }
            if (pos.magnitude >= offset) {
                myAgent.target.magnitude = pos.magnitude;
            } else {
                myAgent.target.magnitude = 0f;
            }

            // In target mode, the stick slides the target freely. The camera point sits part of
            // the way from agent to target: 30% on x and 42% on y, or 55% and 34% in split screen.
            // A target 10 units right puts the camera point 3 units right.
            if (myAgent.mainGUI.showingTarget) {
                float xOffset = (myAgent.target.tr.position.x - myAgent.tr.position.x) * 0.7f;
                float yOffset = (myAgent.target.tr.position.y - myAgent.tr.position.y) * 0.58f;
                if (gc.splitScreen) {
                    xOffset = (myAgent.target.tr.position.x - myAgent.tr.position.x) * 0.45f;
                    yOffset = (myAgent.target.tr.position.y - myAgent.tr.position.y) * 0.66f;
                }
                targetHelperItemPos = new Vector3(myAgent.target.tr.position.x - xOffset, myAgent.target.tr.position.y - yOffset, myAgent.target.tr.position.z);
                float valueX = myAgent.target.tr.localPosition.x + pos.x / 3f;
                float valueY = myAgent.target.tr.localPosition.y + pos.y / 3f;

                // The moved target is held within 12 units horizontally and 9.5 vertically of the
                // agent.
                float max = 12f;
                float maxY = 9.5f;
                if (valueX > myAgent.tr.position.x + max) {
                    valueX = myAgent.tr.position.x + max;
                } else if (valueX < myAgent.tr.position.x - max) {
                    valueX = myAgent.tr.position.x - max;
                }
                if (valueY > myAgent.tr.position.y + maxY) {
                    valueY = myAgent.tr.position.y + maxY;
                } else if (valueY < myAgent.tr.position.y - maxY) {
                    valueY = myAgent.tr.position.y - maxY;
                }
                justTargetedWithGamepad = true;
                myAgent.target.tr.position = new Vector3(valueX, valueY, myAgent.target.tr.position.z);

            }
            if (pos.magnitude >= offset) {
                if (myAgent.mainGUI.showingTarget) {

                } else if (myAgent.inventory.equippedWeapon.itemType == "WeaponThrown" || myAgent.mainGUI.invInterface.thrownItem != null) {
                    myAgent.target.movement.MoveForwardTransform(Mathf.Lerp(myAgent.target.curTargetDistanceItem, myAgent.target.targetOffset + (pos.magnitude * 4f), 0.2f));
                    targetHelperItemPos = myAgent.target.tr.position;
                    myAgent.target.tr.position = new Vector3(myAgent.tr.position.x, myAgent.tr.position.y, myAgent.target.tr.position.z);
                    myAgent.target.movement.MoveForwardTransform(Mathf.Lerp(myAgent.target.curTargetDistance, myAgent.target.targetOffset + (pos.magnitude * myAgent.inventory.equippedWeapon.throwDistance), 0.2f));
                } else {
                    // Each step eases the target toward targetOffset plus 4 units times stick
                    // strength, at 0.2 of the remaining gap.
                    myAgent.target.movement.MoveForwardTransform(Mathf.Lerp(myAgent.target.curTargetDistance, myAgent.target.targetOffset + (pos.magnitude * 4f), 0.2f));
                }
            } else if (!myAgent.mainGUI.showingTarget) {
                if (myAgent.inventory.equippedWeapon.itemType == "WeaponThrown" || myAgent.mainGUI.invInterface.thrownItem != null) {
                    myAgent.target.movement.MoveForwardTransform(Mathf.Lerp(myAgent.target.curTargetDistanceItem, myAgent.target.targetOffset + (pos.magnitude * 4f), 0.01f));
                    targetHelperItemPos = myAgent.target.tr.position;
                } else if (justTargetedWithGamepad) {
                    justTargetedWithGamepad = false;
                    RevertTarget(myAgent);
                    myAgent.mainGUI.invInterface.HideCursorText();
                } else {
                    myAgent.target.movement.MoveForwardTransform(Mathf.Lerp(myAgent.target.curTargetDistance, myAgent.target.targetOffset + (pos.magnitude * 4f), 0.01f));

                }
            }
            // These distances are the memory that the next frame's Lerp calls start from.
            myAgent.target.curTargetDistance = Vector2.Distance(myAgent.tr.position, myAgent.target.tr.position);
            myAgent.target.curTargetDistanceItem = Vector2.Distance(myAgent.tr.position, targetHelperItemPos);

            // Aiming or target mode shows the reticle fully. Otherwise, until it is home, it fades
            // with its distance from the agent: alpha is (distance + 0.8) × 100, so 0.5 units
            // gives 130, and 1.75 or more gives 255.
            if (pos.magnitude >= offset || myAgent.mainGUI.showingTarget) {
                myAgent.targetImage.alphaVal = 255;
                myAgent.targetImage.spr.color = Color.white;
                if (myAgent.isPlayer == 1) {
                    targetHome1 = false;
                } else {
                    targetHome2 = false;
                }
            } else if ((myAgent.isPlayer == 1 && !targetHome1) || (myAgent.isPlayer == 2 && !targetHome2) || myAgent.mainGUI.invInterface.thrownItem != null) {
                myAgent.targetImage.alphaVal = Mathf.Clamp((int)((Vector2.Distance(myAgent.tr.position, myAgent.targetImage.tr.position) + 0.8f) * 100f), 0, 255);
                myAgent.targetImage.spr.color = new Color32(255, 255, 255, (byte)myAgent.targetImage.alphaVal);
            } else {
                myAgent.targetImage.alphaVal = 0;
                myAgent.targetImage.spr.color = new Color32(255, 255, 255, 0);
            }

            // Once the reticle is within 1 unit of the agent, that player's reticle counts as
            // home.
            if (Vector2.Distance(myAgent.tr.position, myAgent.targetImage.tr.position) < 1f && Vector2.Distance(myAgent.tr.position, myAgent.targetImage.tr.position) < 1f) {
                if (myAgent.isPlayer == 1) {
                    targetHome1 = true;
                } else {
                    targetHome2 = true;
                }
            }

            float xTarget = myAgent.target.tr.position.x;
            float yTarget = myAgent.target.tr.position.y;
            // With a melee weapon and no thrown item outside target mode, the reticle aims at the
            // midpoint between agent and target.
            if (myAgent.inventory.equippedWeapon.itemType == "WeaponMelee" && myAgent.mainGUI.invInterface.thrownItem == null && !myAgent.mainGUI.showingTarget) {
                xTarget = (myAgent.target.tr.position.x + myAgent.tr.position.x) / 2f;
                yTarget = (myAgent.target.tr.position.y + myAgent.tr.position.y) / 2f;
            }

            if (Time.timeScale > 0f) {
                if (pos.magnitude > offset || myAgent.mainGUI.showingTarget || myAgent.mainGUI.invInterface.thrownItem != null) {
                    // The reticle closes 0.35 of the gap per 60 fps frame. Dividing by timeScale
                    // keeps its speed in real time during slow motion; the timeScale check above
                    // guards the division.
                    myAgent.targetImage.tr.position = Vector3.Lerp(myAgent.targetImage.transform.position, new Vector3(xTarget, yTarget, -8), 0.35f * Time.deltaTime * 60f * (1 / Time.timeScale));
                } else {
                    myAgent.targetImage.tr.position = Vector3.Lerp(myAgent.targetImage.transform.position, new Vector3(myAgent.tr.position.x, myAgent.tr.position.y, -8), 0.35f * Time.deltaTime * 60f * (1 / Time.timeScale));
                }
            }

            // The throw marker appears halfway to the target for thrown or projectile weapons. It
            // is hidden when the reticle is home, in target mode, or for other weapon types.
            if (myAgent.inventory.equippedWeapon.itemType == "WeaponThrown" || myAgent.mainGUI.invInterface.thrownItem != null || myAgent.inventory.equippedWeapon.itemType == "WeaponProjectile") {
                if (!myAgent.mainGUI.showingTarget) {
                    myAgent.targetImageThrow.tr.position = (myAgent.tr.position + myAgent.target.tr.position) / 2f;
                    if ((myAgent.isPlayer == 1 && targetHome1) || (myAgent.isPlayer == 2 && targetHome2)) {
                        myAgent.targetImageThrow.meshRenderer.enabled = false;
                    } else {
                        myAgent.targetImageThrow.meshRenderer.enabled = true;
                    }
                } else {
                    myAgent.targetImageThrow.meshRenderer.enabled = false;
                }
            } else {
                myAgent.targetImageThrow.meshRenderer.enabled = false;
            }
        }
    }

    /// <summary>
    /// Puts a gamepad agent's target and reticle back on the agent, hides the reticle, throw marker
    /// and cursor text, and zeroes the stored distance. Keyboard agents are left untouched. It
    /// clears this camera's followTarget whichever agent is passed, so Update goes back to
    /// following cameraHelper.
    /// </summary>
    public void RevertTarget(Agent myAgent) {
        if (myAgent.controllerType != "Keyboard") {            
            myAgent.target.tr.position = new Vector3(myAgent.tr.position.x, myAgent.tr.position.y, myAgent.target.tr.position.z);            
            myAgent.targetImage.transform.position = new Vector3(myAgent.target.tr.position.x, myAgent.target.tr.position.y, -8f);
            myAgent.targetImage.alphaVal = 0;
            myAgent.targetImage.spr.color = new Color32(255, 255, 255, (byte)myAgent.targetImage.alphaVal);
            myAgent.target.curTargetDistance = 0;
            myAgent.targetImageThrow.meshRenderer.enabled = false;
            myAgent.mainGUI.invInterface.HideCursorText();
            followTarget = false;
        }
    }

    // Update is called once per frame
    void Update() {                       
        foreach (Agent p in gc.playerAgentList) {
            // In split screen, only an agent's own camera runs its targeting; otherwise every
            // active camera does. Ghosts, menus, and dead co-op players are excluded. Dead co-op
            // players who have not finished the level get their target reverted instead.
            if (p.controllerType == "Gamepad" && !gc.mainGUI.menuGUI.onMenu && (!gc.splitScreen || p.agentCamera == this) && !p.ghost && (!p.dead || !gc.coopMode)) {
                Targeter(p);
            } else if (p.dead && gc.coopMode && !p.finishedLevel) {
                RevertTarget(p);
            }
        }
        if (gc.playerControl.mouseButtonDown(0)) {
        }

        // This chain places cameraHelper by priority: cinematic focus, quest-sheet partner, far
        // interaction, any interaction, open chest, disappeared player, open menus or death, then
        // free movement. Most branches need single-player, split screen, or a ghost or finished
        // player, meaning this camera serves one player alone.
        if (gc.cinematic) {
            RevertTarget(playerAgent);
            cameraHelperMovement.transform.position = new Vector3(gc.cinematics.cameraFocus.position.x, gc.cinematics.cameraFocus.position.y, cameraHelperMovement.transform.position.z);
        } else if (gc.mainGUI.questSheet.activeSelf && gc.mainGUI.questSheetScript.otherAgent != null && gc.mainGUI.questSheetScript.openedByPlayer == playerAgent) {
            RevertTarget(playerAgent);
            cameraHelperMovement.SetPositionToObject(gc.mainGUI.questSheetScript.otherAgent.gameObject);
        } else if (playerAgent.interactionHelper.interactionObject != null && playerAgent.interactionHelper.interactingFar && !playerAgent.interactionHelper.interactingCounter && (!gc.coopMode || gc.splitScreen || (gc.ghostPlayer != null || gc.finishedLevelPlayer != null)) && !gc.mainGUI.questSheet.activeSelf) {
            RevertTarget(playerAgent);
            cameraHelperMovement.SetPositionToObject(playerAgent.interactionHelper.interactionObject);
            cameraHelperMovement.RotateToObjectOffset(playerAgent.gameObject);
            if (name != "Camera" && gc.splitScreen) {
                cameraHelperMovement.MoveForwardTransform(Mathf.Clamp(cameraHelperMovement.GetDistance(playerAgent.gameObject, playerAgent.interactionHelper.interactionObject) / 2f, 0, cameraMaxDist * 2));
            } else {
                cameraHelperMovement.MoveForwardTransform(Mathf.Clamp(cameraHelperMovement.GetDistance(playerAgent.gameObject, playerAgent.interactionHelper.interactionObject) / 4f, 0, cameraMaxDist));
            }

            // Player 1's view shifts 1.5 left and player 2's 1.5 right. This applies on split
            // cameras while object buttons are closed and the player is not operating, or whenever
            // a big image is open.
            float xOffset = -1.5f;
            if (playerAgent.isPlayer == 2) {
                xOffset = 1.5f;
            }

            if ((name != "Camera" && !playerAgent.worldSpaceGUI.openedObjectButtons && !playerAgent.isOperating) || gc.mainGUI.openedBigImage) {
                cameraHelperMovement.transform.position = new Vector3(cameraHelperMovement.transform.position.x + xOffset, cameraHelperMovement.transform.position.y, cameraHelperMovement.transform.position.z);                
            }

            // Split cameras zoom in to 0.6 during a far interaction.
            if (name != "Camera" && gc.splitScreen) {
                zoomLevel = 0.6f;
            }
        } else if (playerAgent.interactionHelper.interactionObject != null && (!gc.coopMode || gc.splitScreen || (gc.ghostPlayer != null || gc.finishedLevelPlayer != null)) && !gc.mainGUI.questSheet.activeSelf) {
            RevertTarget(playerAgent);
            cameraHelperMovement.SetPositionToObject(playerAgent.interactionHelper.interactionObject);            
            float xOffset = -1.5f;
            if (playerAgent.isPlayer == 2) {
                xOffset = 1.5f;
            }

            if ((name != "Camera" && !playerAgent.worldSpaceGUI.openedObjectButtons && !playerAgent.isOperating) || gc.mainGUI.openedBigImage) {
                cameraHelperMovement.transform.position = new Vector3(cameraHelperMovement.transform.position.x + xOffset, cameraHelperMovement.transform.position.y, cameraHelperMovement.transform.position.z);                
            }
        } else if ((playerAgent.worldSpaceGUI.openedChest || playerAgent.worldSpaceGUI.openedNPCChest) && (!gc.coopMode || gc.splitScreen || (gc.ghostPlayer != null || gc.finishedLevelPlayer != null)) && !gc.mainGUI.questSheet.activeSelf) {
            RevertTarget(playerAgent);
            cameraHelperMovement.SetPositionToObject(playerAgent.mainGUI.invInterface.chestDatabase.gameObject);
        } else if (playerAgent.disappeared && (!gc.coopMode || gc.splitScreen || (gc.ghostPlayer != null || gc.finishedLevelPlayer != null)) && !playerAgent.finishedLevel) {
            RevertTarget(playerAgent);
            cameraHelperMovement.SetPositionToObject(playerAgent.gameObject);
        } else if ((playerAgent.mainGUI.openedCharacterSheet || playerAgent.mainGUI.openedInventory || playerAgent.mainGUI.openedBigImage || gc.mainGUI.openedCharacterSelect || playerAgent.mainGUI.openedScrollingMenu || playerAgent.dead) && (!gc.coopMode || gc.splitScreen || (gc.ghostPlayer != null || gc.finishedLevelPlayer != null)) && !gc.mainGUI.questSheet.activeSelf) {
            RevertTarget(playerAgent);
            cameraHelperMovement.SetPositionToObject(playerAgent.gameObject);

            // Inventory shifts the view 1.5 units and the character sheet 4.5, left for player 1
            // and right for player 2. In split screen, the character-sheet shift is 0 for either
            // player.
            float xOffset = -1.5f;
            float xOffset2 = -4.5f;

            if (playerAgent.isPlayer == 1 && gc.splitScreen) {
                xOffset2 = 0;
            }

            if (playerAgent.isPlayer == 2) {
                xOffset = 1.5f;
                if (gc.splitScreen) {
                    xOffset2 = 0;
                } else {
                    xOffset2 = 4.5f;
                }
            }
            if (!gc.coopMode || gc.splitScreen || (gc.ghostPlayer != null || gc.finishedLevelPlayer != null)) {
                // The inventory shift applies only to non-keyboard players.
                if (playerAgent.mainGUI.openedInventory && playerAgent.controllerType != "Keyboard") {
                    cameraHelperMovement.transform.position = new Vector3(cameraHelperMovement.transform.position.x + xOffset, cameraHelperMovement.transform.position.y, cameraHelperMovement.transform.position.z);                        
                } else if (playerAgent.mainGUI.openedCharacterSheet) {
                    cameraHelperMovement.transform.position = new Vector3(cameraHelperMovement.transform.position.x + xOffset2, cameraHelperMovement.transform.position.y, cameraHelperMovement.transform.position.z);                        
                }
            } else if (name != "Camera") {
                cameraHelperMovement.transform.position = new Vector3(cameraHelperMovement.transform.position.x + xOffset, cameraHelperMovement.transform.position.y, cameraHelperMovement.transform.position.z);                    
            }
        } else {
            // A keyboard player's helper leans toward the mouse by a quarter of the mouse
            // distance, capped at cameraMaxDist. A gamepad player's helper keeps the position
            // Targeter gave it.
            if (playerAgent.controllerType == "Keyboard") {
                cameraHelperMovement.SetPositionToObject(playerAgent.gameObject);
                cameraHelperMovement.RotateToMouse(actualCamera);
                cameraHelperMovement.MoveForwardTransform(Mathf.Clamp(cameraHelperMovement.GetDistanceMouse(this.gameObject, actualCamera) / 4f, 0, cameraMaxDist));
            } else if (playerAgent.controllerType == "Gamepad") {

            }


            // This doubles the helper's vertical lead. A helper 0.5 above the player ends 1.0
            // above, unless a menu is open.
            Vector3 tempSpeed = cameraHelper.transform.position - playerAgent.tr.position;
            float yOffset = tempSpeed.y * 1f;
            if (!playerAgent.mainGUI.menuGUI.onMenu) {
                cameraHelper.transform.position = new Vector3(cameraHelper.transform.position.x, cameraHelper.transform.position.y + yOffset, cameraHelper.transform.position.z);
            }

            // Co-op view management runs only while unpaused and only while neither player is a
            // ghost or finished. Otherwise the else branch collapses to the shared camera.
            if (gc.coopMode && Time.timeScale > 0f) {
                if (!gc.playerAgent.ghost && !gc.playerAgent2.ghost && !gc.playerAgent.finishedLevel && !gc.playerAgent2.finishedLevel) {
                    // Splitting needs more than 24 units of x or 13.5 of y; rejoining needs under
                    // 20 and 11.5. The gap keeps players near a threshold from flipping views
                    // every frame.
                    float playerXDist = 24;
                    float playerXDistQuit = 20;
                    float playerYDist = 13.5f;
                    float playerYDistQuit = 11.5f;

                    float xDiff = Mathf.Abs(gc.playerAgent.tr.position.x - gc.playerAgent2.tr.position.x);
                    float yDiff = Mathf.Abs(gc.playerAgent.tr.position.y - gc.playerAgent2.tr.position.y);

                    // Since && binds tighter than ||, this reads as (far apart and FullAndSplit
                    // and not yet split) or (mode "Split" and not yet split). In "Split" mode, the
                    // view splits regardless of distance.
                    if ((xDiff > playerXDist || yDiff > playerYDist) && (!gc.splitScreen && gc.splitScreenMode == "FullAndSplit") || (gc.splitScreenMode == "Split" && !gc.splitScreen)) {
                        cameraScriptS1.GetComponent<Light2D.LightingSystem>().enabled = false;
                        cameraScript.gameObject.SetActive(false);
                        if (gc.playerAgent.controllerType == "Keyboard") {
                            cameraScriptS1.gameObject.SetActive(true);
                            cameraScriptS2.gameObject.SetActive(true);
                        } else {
                            cameraScriptS2.gameObject.SetActive(true);
                            cameraScriptS1.gameObject.SetActive(true);
                        }

                        // Each split container jumps onto its player, keeping its own z, and each
                        // player is handed its own camera.
                        cameraScriptS1.containerRigidbody.transform.position = new Vector3(gc.playerAgent.tr.position.x, gc.playerAgent.tr.position.y, cameraScriptS1.transform.parent.transform.position.z);
                        cameraScriptS2.containerRigidbody.transform.position = new Vector3(gc.playerAgent2.tr.position.x, gc.playerAgent2.tr.position.y, cameraScriptS2.transform.parent.transform.position.z);

                        gc.playerAgent.agentCamera = cameraScriptS1;
                        gc.playerAgent2.agentCamera = cameraScriptS2;

                        dividerImage.enabled = true;
                        gc.splitScreen = true;

                        cameraScriptS2.GetComponent<Light2D.LightingSystem>().enabled = false;
                        cameraScriptS1.GetComponent<Light2D.LightingSystem>().enabled = false;

                        // The split cameras' lighting systems are switched off and back on after
                        // the swap.
                        cameraScriptS1.GetComponent<Light2D.LightingSystem>().enabled = true;
                        cameraScriptS2.GetComponent<Light2D.LightingSystem>().enabled = true;

                        // The transition effects play only once loading is complete: slowed
                        // secondary time, fade, player indicators, and sound. This keeps them out
                        // of the initial setup.
                        if (gc.loadComplete) {
                            gc.StartCoroutine(gc.SetSecondaryTimeScale(0.3f, 0.55f));
                            GameObject fader = gc.mainGUI.fader;
                            fader.GetComponent<Animator>().Play("FadeSplit", 0, 0);
                            gc.playerAgent.StartCoroutine(gc.playerAgent.DisplayPlayerIndicator(0.6f));
                            gc.playerAgent2.StartCoroutine(gc.playerAgent2.DisplayPlayerIndicator(0.6f));
                            gc.audioHandler.Play(gc.playerAgent, "SplitScreenSwitch");
                        }
                    } else if ((xDiff > playerXDist || yDiff > playerYDist)) {
                        // In "Full" mode, players never split. Player 2 is teleported to player 1
                        // instead, and the effects play only if player 1 is not teleporting.
                        if (gc.splitScreenMode == "Full") {
                            gc.playerAgent2.TeleportToOtherPlayer();
                            if (gc.loadComplete && gc.playerAgent.teleporting == false) {
                                gc.StartCoroutine(gc.SetSecondaryTimeScale(0.3f, 0.55f));
                                gc.playerAgent2.StartCoroutine(gc.playerAgent2.DisplayPlayerIndicator(0.6f));
                            }
                        }
                    }

                    if (xDiff < playerXDistQuit && yDiff < playerYDistQuit && gc.splitScreen) {
                        if (gc.splitScreenMode == "FullAndSplit" || gc.splitScreenMode == "Full") {

                            cameraScript.gameObject.SetActive(true);
                            cameraScriptS1.gameObject.SetActive(false);
                            cameraScriptS2.gameObject.SetActive(false);

                            // The shared container restarts at the players' midpoint, taking z
                            // from this camera's helper.
                            cameraScript.containerRigidbody.transform.position = new Vector3((gc.playerAgent.tr.position.x + gc.playerAgent2.tr.position.x) / 2f, (gc.playerAgent.tr.position.y + gc.playerAgent2.tr.position.y) / 2f, cameraHelper.transform.position.z);

                            gc.playerAgent.agentCamera = cameraScript;
                            gc.playerAgent2.agentCamera = cameraScript;

                            dividerImage.enabled = false;
                            gc.splitScreen = false;
                            cameraScript.GetComponent<Light2D.LightingSystem>().enabled = false;
                            cameraScript.GetComponent<Light2D.LightingSystem>().enabled = true;
                            if (gc.loadComplete) {
                                gc.StartCoroutine(gc.SetSecondaryTimeScale(0.3f, 0.55f));
                                GameObject fader = gc.mainGUI.fader;
                                fader.GetComponent<Animator>().Play("FadeSplit", 0, 0);
                                gc.playerAgent.StartCoroutine(gc.playerAgent.DisplayPlayerIndicator(2f));
                                gc.playerAgent2.StartCoroutine(gc.playerAgent2.DisplayPlayerIndicator(2f));
                                gc.audioHandler.Play(gc.playerAgent, "SplitScreenSwitch");
                            }
                            // Both player indicators are placed at the shared container offset
                            // down-left by the camera's orthographic size.
                            gc.playerAgent.playerIndicator.tr.position = new Vector3(cameraScript.containerRigidbody.transform.position.x - cameraScript.originalCamera.orthographicSize, cameraScript.containerRigidbody.transform.position.y - cameraScript.originalCamera.orthographicSize, gc.playerAgent.playerIndicator.tr.position.z);
                            gc.playerAgent2.playerIndicator.tr.position = gc.playerAgent.playerIndicator.tr.position;
                        }
                    }

                    // Only the shared camera, unsplit, frames both players. It zooms out as they
                    // separate: xDiff 4 and yDiff 1.4 give 0.9 − (2 + 1.0) / 40 = 0.825. Zoom is
                    // clamped to 0.72 to 0.9, so xDiff 10 and yDiff 3 bottom out at 0.72.
                    if (name == "Camera" && !gc.splitScreen) {
                        float zoomGoal = 0f;

                        if (xDiff > 2 || yDiff > 1) {
                            zoomGoal = Mathf.Clamp(0.9f - ((xDiff - 2 + (yDiff - 0.9f) * 2) / 40f), 0.72f, 0.9f);
                        } else {
                            zoomGoal = 0.9f;
                        }
                        float cameraXOffset = 0f;

                        bool nullZoom = false;
                        // Player 1's menus shift the center left and player 2's right, by 2 for
                        // inventory or big image and 4.6 for the character sheet. The extra 0.1
                        // zoom-out is applied once even if both players have menus open.
                        if (gc.playerAgent.mainGUI.openedInventory && gc.playerAgent.controllerType != "Keyboard" || gc.playerAgent.mainGUI.openedBigImage) {
                            cameraXOffset -= 2.0f;
                            zoomGoal -= 0.1f;
                            nullZoom = true;
                        } else if (gc.playerAgent.mainGUI.openedCharacterSheet) {
                            cameraXOffset -= 4.6f;
                            zoomGoal -= 0.1f;
                            nullZoom = true;
                        }
                        if (gc.playerAgent2.mainGUI.openedInventory || gc.playerAgent2.mainGUI.openedBigImage) {
                            cameraXOffset += 2.0f;
                            if (!nullZoom) {
                                zoomGoal -= 0.1f;
                            }
                        } else if (gc.playerAgent2.mainGUI.openedCharacterSheet) {
                            cameraXOffset += 4.6f;
                            if (!nullZoom) {
                                zoomGoal -= 0.1f;
                            }
                        }

                        // For the first 1.5 seconds after a load, outside debug mode, zoomLevel is
                        // not updated, so the zoom eases toward its previous goal.
                        if (gc.timeSinceLoad > 1.5f || gc.debugMode) {
                            zoomLevel = zoomGoal;
                            zoomSpeed = 0.05f;
                        } else {
                            zoomSpeed = 0.1f;
                        }
                        cameraHelper.transform.position = new Vector3((gc.playerAgent.tr.position.x + gc.playerAgent2.tr.position.x) / 2f + cameraXOffset, (gc.playerAgent.tr.position.y + gc.playerAgent2.tr.position.y) / 2f, cameraHelper.transform.position.z);

                        // A gamepad player who is interacting or has an interface open loses their
                        // aim target, so the shared view stays centered.
                        if (gc.playerAgent.controllerType != "Keyboard") {
                            if (gc.playerAgent.interactionHelper.interactionObject != null || gc.playerAgent.mainGUI.showingInterface) {
                                RevertTarget(gc.playerAgent);
                            }
                        }
                        if (gc.playerAgent2.controllerType != "Keyboard") {
                            if (gc.playerAgent2.interactionHelper.interactionObject != null || gc.playerAgent2.mainGUI.showingInterface) {
                                RevertTarget(gc.playerAgent2);
                            }
                        }
                    }
                } else {
                    if (gc.splitScreen) {
                        cameraScript.gameObject.SetActive(true);
                        cameraScriptS1.gameObject.SetActive(false);
                        cameraScriptS2.gameObject.SetActive(false);

                        // With one player a ghost or finished, the shared container jumps onto the
                        // other player.
                        if (gc.playerAgent.ghost || gc.playerAgent.finishedLevel) {
                            cameraScript.containerRigidbody.transform.position = gc.playerAgent2.tr.position;
                        } else if (gc.playerAgent2.ghost || gc.playerAgent2.finishedLevel) {
                            cameraScript.containerRigidbody.transform.position = gc.playerAgent.tr.position;
                        }

                        gc.playerAgent.agentCamera = cameraScript;
                        gc.playerAgent2.agentCamera = cameraScript;

                        dividerImage.enabled = false;
                        gc.splitScreen = false;
                        cameraScript.GetComponent<Light2D.LightingSystem>().enabled = false;
                        cameraScript.GetComponent<Light2D.LightingSystem>().enabled = true;
                    }
                    if (name == "Camera") {
                        cameraScript.zoomLevel = 0.9f;
                    }
                }

                // Split cameras sit at zoom 0.8 unless debug controls are on.
                if (gc.splitScreen && name != "Camera" && !gc.debugControls) {
                    zoomLevel = 0.8f;
                }
            }
        }

        // Gamepad follow speed comes from the session settings per player. If player 1 is on
        // keyboard, player 2's pad uses the first gamepad setting.
        float cameraSpeed = 0;
        float cameraLerpChange = 3;
        if (playerAgent.controllerType != "Keyboard") {
            if (gc.debugMode) {
                cameraSpeed = 0.025f;
            } else {
                if (playerAgent.isPlayer == 1) {
                    cameraSpeed = gc.sessionDataBig.cameraSpeedG1;
                } else if (playerAgent.isPlayer == 2) {
                    if (gc.playerAgent.controllerType == "Keyboard") {
                        cameraSpeed = gc.sessionDataBig.cameraSpeedG1;
                    } else {
                        cameraSpeed = gc.sessionDataBig.cameraSpeedG2;
                    }
                }
            }
            // The velocity lead divisor is 3 by default, 2 for speed 0.025, and 5 for 0.3, matched
            // by exact float equality. A velocity of (6, 0) with divisor 3 leads the camera by 2
            // units.
            if (cameraSpeed == 0.025f) {
                cameraLerpChange = 2f;
            } else if (cameraSpeed == 0.3f) {
                cameraLerpChange = 5f;
            }
        }

        // The camera follows the helper for keyboard players, when no target is being followed, or
        // on the shared co-op camera while no one is a ghost or finished. Multiplying by
        // Time.deltaTime × 60 makes the fraction exact per frame at 60 fps.
        if (playerAgent.controllerType == "Keyboard" || !followTarget || (gc.coopMode && !gc.splitScreen && (!gc.coopMode || gc.ghostPlayer == null) && gc.finishedLevelPlayer == null)) {
            if (fastLerpTime > 0f || gc.debugMode) {
                containerRigidbody.transform.position = Vector3.Lerp(containerRigidbody.transform.position, cameraHelper.transform.position, 0.1f * Time.deltaTime * 60);
            } else {
                containerRigidbody.transform.position = Vector3.Lerp(containerRigidbody.transform.position, cameraHelper.transform.position, gc.sessionDataBig.cameraSpeedKeyboard * Time.deltaTime * 60);
            }
        } else {
            // Gamepad players are followed at their aim point plus the velocity lead. The fixed
            // 0.1 fraction is used during fastLerpTime, thrown items, or target mode; thrown
            // weapons use the item point at the user's speed.
            if (fastLerpTime > 0f) {
                containerRigidbody.transform.position = Vector3.Lerp(containerRigidbody.transform.position, new Vector3(playerAgent.target.tr.position.x + playerAgent.rb.velocity.x / cameraLerpChange, playerAgent.target.tr.position.y + playerAgent.rb.velocity.y / cameraLerpChange, playerAgent.target.tr.position.z), 0.1f * Time.deltaTime * 60);
            } else if (playerAgent.mainGUI.invInterface.thrownItem != null || playerAgent.mainGUI.showingTarget) {
                containerRigidbody.transform.position = Vector3.Lerp(containerRigidbody.transform.position, new Vector3(targetHelperItemPos.x + playerAgent.rb.velocity.x / cameraLerpChange, targetHelperItemPos.y + playerAgent.rb.velocity.y / cameraLerpChange, targetHelperItemPos.z), 0.1f * Time.deltaTime * 60);
            } else if (playerAgent.inventory.equippedWeapon.itemType == "WeaponThrown") {
                containerRigidbody.transform.position = Vector3.Lerp(containerRigidbody.transform.position, new Vector3(targetHelperItemPos.x + playerAgent.rb.velocity.x / cameraLerpChange, targetHelperItemPos.y + playerAgent.rb.velocity.y / cameraLerpChange, targetHelperItemPos.z), cameraSpeed * Time.deltaTime * 60);
            } else {
                containerRigidbody.transform.position = Vector3.Lerp(containerRigidbody.transform.position, new Vector3(playerAgent.target.tr.position.x + playerAgent.rb.velocity.x / cameraLerpChange, playerAgent.target.tr.position.y + playerAgent.rb.velocity.y / cameraLerpChange, playerAgent.target.tr.position.z), cameraSpeed * Time.deltaTime * 60);
            }
        }

        // A recorded bump is applied on one frame only, since bumping is cleared in both branches.
        // A bump started with zero or negative time just resets the camera's local offset.
        if (bumping) {
            if (bumpTime > 0) {
                bumpHelperMovement.SetPositionToObject(containerRigidbody.gameObject);
                if (bumpAgent.controllerType == "Keyboard") {
                    bumpHelperMovement.RotateToMouse(actualCamera);
                } else {
                    // For gamepads, the push direction is the target's facing when
                    // AttackTowardTarget is true. Otherwise it is the agent's facing turned by −90
                    // degrees.
                    if (bumpAgent.target.AttackTowardTarget()) {
                        bumpHelper.transform.rotation = Quaternion.Euler(0, 0, bumpAgent.target.transform.eulerAngles.z);
                    } else {
                        bumpHelper.transform.rotation = Quaternion.Euler(0, 0, bumpAgent.tr.eulerAngles.z - 90);
                    }
                }
                // The helper backs off by bumpAmount hundredths of a unit from the container, and
                // the container snaps to it. A bumpOffset of 20 shoves the camera 0.2 units
                // opposite the aim.
                bumpHelperMovement.MoveForwardTransform(-bumpAmount * 0.01f);
                bumpTime = bumpTime - Time.deltaTime;
                containerRigidbody.transform.position = bumpHelper.transform.position;
                bumping = false;
            } else {
                bumping = false;
                tr.localPosition = new Vector2(0, 0);
            }
        }

        if (fastLerpTime > 0f) {
            fastLerpTime = fastLerpTime - Time.deltaTime;
        }

        // Zoom eases at zoomSpeed per 60 fps frame, and the world-space camera copies the result
        // so both layers stay at the same scale.
        actualCamera.ZoomFactor = Mathf.Lerp(actualCamera.ZoomFactor, zoomLevel, zoomSpeed * Time.deltaTime * 60);
        worldSpaceCamera.ZoomFactor = actualCamera.ZoomFactor;
    }

    void LateUpdate() {
        if (actualCamera != null) {        
        }
    }
}

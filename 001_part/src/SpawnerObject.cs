/*
 * Turns this spawner marker into a live ObjectReal built from the Resources prefab named by
 * spawn's argument, unless the game controller already holds that prefab's maxCount objects with
 * that name. After instantiation the new object can still be discarded, by its dontSpawn flag, by
 * a difficulty-keyed random pick or, for destroyIfBetweenWalls objects, by a wall-crowding test on
 * the tile grid. A kept object gets an owner, chunk data, a depth from AdjustZ and a final facing.
 * That facing comes from the spawner's direction or from adjacent walls and is then mirrored and
 * rotated by the chunk. The facing then drives collider sizes, wall shifts, sprites, and door or
 * window helpers, which also rewrite the tile's wallMaterial. On the normal end and on the
 * out-of-bounds exit, spawn marks the spawner spawned and destroys its own GameObject.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SpriteExtensions;
using System.Linq;

/// <summary>
/// Spawner variant that places a single object prefab; tilemapWalls, tileInfo, rnd, gc,
/// skipRotations, extraVar and the owner fields used below are not declared in this class and come
/// from its base.
/// </summary>
public class SpawnerObject : Spawner
{
    /// <summary>
    /// Expected to be "N", "S", "E", "W" or empty. Empty hands the facing to the wall-based rules
    /// in spawn, and any other text ends up as "S". spawn may overwrite this field with a
    /// wall-derived letter.
    /// </summary>
    public string direction;

    // Use this for initialization
    protected override void Awake()
    {
        //Note that this class derives from Spawner and then this line extends the Awake() in that class.
        //Since the class is derived from spawner it runs that first, sets basic info like seed.
        base.Awake();

        // Assigned after base.Awake has run, so this value stands once Awake returns.
        spawnerType = "Object";
    }

    /// <summary>
    /// objectRealName serves both as the Resources load path and as the objectName stored on the
    /// new object, which is also the key for the maxCount count below.
    /// </summary>
    public override void spawn(String objectRealName)
    {

        // The spawner may sit directly under a Chunk or one level deeper, so the grandparent is
        // tried when the parent has no Chunk. If neither has one, thisChunk stays null.
        Chunk thisChunk = transform.parent.GetComponent<Chunk>();

        if (thisChunk == null)
        {
            thisChunk = transform.parent.transform.parent.GetComponent<Chunk>();
        }

        int existingCount = 0;

        // Linear scan of every registered ObjectReal, counting those whose objectName matches
        // exactly; the result is compared with the prefab's maxCount.
        foreach (KeyValuePair<int, ObjectReal> pair in gc.objectRealDic)
        {

            if (pair.Value.objectName == objectRealName) { existingCount += 1; }

        }

        objectRealPrefab = Resources.Load<GameObject>(objectRealName);

        // Cap check. With maxCount 3 and three objects of this name already registered, nothing is
        // instantiated, but the spawner is still marked spawned and destroyed at the end.
        if (existingCount < objectRealPrefab.GetComponent<ObjectReal>().maxCount)
        {

            // Provisional depth only; AdjustZ later replaces z from the final y position.
            Vector3 newPosition = new Vector3(transform.position.x, transform.position.y, -0.7f);

            

            GameObject newObjectReal = (GameObject)Instantiate(objectRealPrefab, newPosition, Quaternion.Euler(0f, 0f, 0f));
            ObjectReal newObjectRealScript = newObjectReal.GetComponent<ObjectReal>();

            // The UID is read from the freshly instantiated component, so each spawned object gets
            // a distinct GameObject name such as "Name (UID)".
            newObjectReal.name = objectRealName + " (" + newObjectRealScript.UID + ")"; ;
            newObjectRealScript.objectName = objectRealName;
            newObjectRealScript.scenarioChoice = scenarioChoice;

            // Determine if is spawning
            String doSpawn = "Yes";
            // doSpawn is a string flag; only the exact values "Yes" and "No" are acted on further
            // down.
            if (newObjectRealScript.dontSpawn) { doSpawn = "No"; }

            // Special spawn chance?
            if (newObjectRealScript.spawnChanceSpecial)
            {
                int difficulty = gc.FindScenarioDifficulty(newObjectRealScript);
                // The random table key joins name, "SpawnChance" and difficulty, e.g.
                // "CrateSpawnChance2" in category "Others". The returned string replaces doSpawn,
                // so it also overrides dontSpawn.
                doSpawn = rnd.RandomSelect(newObjectRealScript.objectName + "SpawnChance" + difficulty, "Others");
            }

            // If this needs to be deleted if within a certain distance from any walls
            if (newObjectRealScript.destroyIfBetweenWalls)
            {

                int tileInfoX = 0;
                int tileInfoY = 0;

                // Converts the new object's world position into wall-tilemap cell indices through
                // the two out parameters.
                gc.tileInfo.tilemapWalls.GetTileAtPosition(new Vector2(newObjectRealScript.transform.position.x, newObjectRealScript.transform.position.y), out tileInfoX, out tileInfoY);

                // Cells beyond index 157 in either axis end the whole spawn here: an error is
                // logged, this spawner is marked spawned and destroyed, and the new object is
                // removed through its own DestroyMe rather than the registry cleanup used for
                // "No".
                if(tileInfoX > 157 || tileInfoY > 157)
                {
                    Debug.LogError(newObjectRealScript + " out of bounds in " + thisChunk);
                    spawned = true;
                    Destroy(gameObject);
                    newObjectRealScript.DestroyMe();
                    return;
                }

                // Wall-crowding test. Any non-empty wallMaterial counts as a wall. A wall on one
                // side, combined with a wall on the opposite side or either opposite diagonal,
                // rejects the object. For example, walls at x-1 and x+1 give "No". The y+1/y-1
                // blocks and the final check apply the same rule vertically.
                if (gc.tileInfo.tileArray[tileInfoX - 1, tileInfoY].wallMaterial != String.Empty)
                {

                    if (gc.tileInfo.tileArray[tileInfoX + 1, tileInfoY].wallMaterial != String.Empty
                    || gc.tileInfo.tileArray[tileInfoX + 1, tileInfoY + 1].wallMaterial != String.Empty
                    || (gc.tileInfo.tileArray[tileInfoX + 1, tileInfoY - 1].wallMaterial != String.Empty))
                    {
                        doSpawn = "No";
                    }
                }

                if (gc.tileInfo.tileArray[tileInfoX + 1, tileInfoY].wallMaterial != String.Empty)
                {

                    if (gc.tileInfo.tileArray[tileInfoX - 1, tileInfoY].wallMaterial != String.Empty
                    || gc.tileInfo.tileArray[tileInfoX - 1, tileInfoY + 1].wallMaterial != String.Empty
                    || (gc.tileInfo.tileArray[tileInfoX - 1, tileInfoY - 1].wallMaterial != String.Empty))
                    {
                        doSpawn = "No";
                    }
                }

                if (gc.tileInfo.tileArray[tileInfoX, tileInfoY + 1].wallMaterial != String.Empty)
                {

                    if (gc.tileInfo.tileArray[tileInfoX, tileInfoY - 1].wallMaterial != String.Empty
                    || gc.tileInfo.tileArray[tileInfoX + 1, tileInfoY - 1].wallMaterial != String.Empty
                    || (gc.tileInfo.tileArray[tileInfoX - 1, tileInfoY - 1].wallMaterial != String.Empty))
                    {
                        doSpawn = "No";
                    }
                }

                if (gc.tileInfo.tileArray[tileInfoX, tileInfoY - 1].wallMaterial != String.Empty)
                {

                    if (gc.tileInfo.tileArray[tileInfoX, tileInfoY + 1].wallMaterial != String.Empty
                    || gc.tileInfo.tileArray[tileInfoX + 1, tileInfoY + 1].wallMaterial != String.Empty
                    || (gc.tileInfo.tileArray[tileInfoX - 1, tileInfoY + 1].wallMaterial != String.Empty))
                    {
                        doSpawn = "No";
                    }
                }

                // Walls directly above and below are rejected here on their own.
                if (gc.tileInfo.tileArray[tileInfoX, tileInfoY - 1].wallMaterial != String.Empty && gc.tileInfo.tileArray[tileInfoX, tileInfoY + 1].wallMaterial != String.Empty)
                {
                    doSpawn = "No";
                }
                
            }

            
            if (doSpawn == "No")
            {
                // Rejected objects are taken out of the game controller's playfield dictionary,
                // object dictionary and list, and their graphUpdateScene is applied, before the
                // GameObject is destroyed.
                gc.playfieldObjectDic.Remove(newObjectRealScript.UID);
                gc.objectRealDic.Remove(newObjectRealScript.objectRealID);
                gc.objectRealList.Remove(newObjectRealScript);
                newObjectRealScript.graphUpdateScene.Apply();

                Destroy(newObjectReal);
            }
            else if (doSpawn == "Yes")
            {
                // ownerID is used only when it is set and ownedByID is zero. For example, ownerID
                // 5 with ownedByID 0 gives owner 5, while ownerID 5 with ownedByID 3 gives 3, and
                // both zero gives 0.
                if (ownerID != 0 && ownedByID == 0)
                {
                    newObjectRealScript.owner = ownerID;
                }
                else
                {
                    newObjectRealScript.owner = ownedByID;
                }

                // Level shape 2 overrides whatever owner was chosen above with owner 1.
                if (gc.levelShape == 2)
                {
                    newObjectRealScript.owner = 1;
                }

                // Records where the object came from: the spawner's startingChunk, the Chunk
                // component found above, its sector and function type, and the spawner position
                // before any shifts.
                newObjectRealScript.startingChunk = startingChunk;
                newObjectRealScript.startingChunkReal = thisChunk;
                newObjectRealScript.startingSector = thisChunk.sector;
                newObjectRealScript.chunkFunctionType = thisChunk.functionType;
                newObjectRealScript.startingPosition = transform.position;
                newObjectReal.transform.parent = gc.objectRealsNest.transform;
                newObjectRealScript.extraVar = extraVar;

                newObjectRealScript.important = important;

                if (!newObjectRealScript.movingObject)
                {
                    // Objects not flagged as moving are marked static on their GameObject.
                    newObjectReal.gameObject.isStatic = true;
                }

                // Adjust Z Position and Layering on Floor
                AdjustZ(newObjectRealScript);


                // Adjust Direction
                string dirFinal = "N";

                // A Door or Window without a direction only logs an error. skipRotations is left
                // untouched here, so such an object falls through to the default facing "S" and
                // the chunk transforms still apply.
                if (direction == String.Empty && (newObjectRealScript.objectName == "Door" || newObjectRealScript.objectName == "Window"))
                {
                    Debug.LogError("Direction Missing for " + newObjectRealScript + " in " + thisChunk);
                }
                else if (direction == String.Empty && newObjectRealScript.faceAwayFromWalls)
                {
                    // Faces away from the first adjacent wall found, checked in the order above
                    // (y+1), below, left and right. Wall above gives "S", wall below gives "N",
                    // wall at x-1 gives "E", wall at x+1 gives "W". skipRotations is set because
                    // this facing is already in world tile terms. With no adjacent wall, direction
                    // stays empty and becomes "S".
                    skipRotations = true;
                    int tileInfoX = 0;
                    int tileInfoY = 0;
                    tilemapWalls.GetTileAtPosition(new Vector2(transform.position.x, transform.position.y), out tileInfoX, out tileInfoY);

                    if(tileInfo.tileArray[tileInfoX, tileInfoY + 1].wallMaterial != string.Empty)
                    {
                        direction = "S";
                    }
                    else if (tileInfo.tileArray[tileInfoX, tileInfoY - 1].wallMaterial != string.Empty)
                    {
                        direction = "N";
                    }
                    else if (tileInfo.tileArray[tileInfoX - 1, tileInfoY].wallMaterial != string.Empty)
                    {
                        direction = "E";
                    }
                    else if (tileInfo.tileArray[tileInfoX + 1, tileInfoY].wallMaterial != string.Empty)
                    {
                        direction = "W";
                    }
                }
                else if (direction == String.Empty && newObjectRealScript.faceAwayFromWallsFlipEW)
                {
                    // Restricted to east or west facing. A wall at x-1 gives "E", and a wall at
                    // x+1 gives "W" with the sprite mirrored by negating localScale.x.
                    // skipRotations keeps the later W mirror from flipping it a second time.
                    skipRotations = true;

                    int tileInfoX = 0;
                    int tileInfoY = 0;
                    tilemapWalls.GetTileAtPosition(new Vector2(transform.position.x, transform.position.y), out tileInfoX, out tileInfoY);

                    if (tileInfo.tileArray[tileInfoX - 1, tileInfoY].wallMaterial != string.Empty)
                    {
                        direction = "E";
                    }
                    else if (tileInfo.tileArray[tileInfoX + 1, tileInfoY].wallMaterial != string.Empty)
                    {
                        direction = "W";
                        newObjectReal.transform.localScale = new Vector3(-newObjectReal.transform.localScale.x, newObjectReal.transform.localScale.y, newObjectReal.transform.localScale.z);
                    }
                    else
                    {
                        // With no side wall the facing is a coin toss; Range(0, 2) on ints yields
                        // 0 or 1, drawn from UnityEngine.Random rather than the spawner's rnd.
                        int randInt = UnityEngine.Random.Range(0, 2);

                        if(randInt == 0)
                        {
                            direction = "E";
                        }
                        else
                        {
                            direction = "W";
                            newObjectReal.transform.localScale = new Vector3(-newObjectReal.transform.localScale.x, newObjectReal.transform.localScale.y, newObjectReal.transform.localScale.z);
                        }
                    }
                }
                else if (direction == String.Empty)
                {
                    // Plain objects without a direction keep the default facing and ignore the
                    // chunk's mirroring and rotation.
                    skipRotations = true;
                }

                // Normalises direction into dirFinal; empty or unrecognised text becomes "S", so
                // dirFinal is always one of the four letters after this.
                switch (direction)
                {
                    case "N":
                        dirFinal = "N";
                        break;
                    case "S":
                        dirFinal = "S";
                        break;
                    case "E":
                        dirFinal = "E";
                        break;
                    case "W":
                        dirFinal = "W";
                        break;
                    default:
                        dirFinal = "S";
                        break;
                }

                // Chunk transforms are applied in a fixed order: X mirror swaps E/W, then Y mirror
                // swaps N/S, then rotation. For example, "E" in a chunk with chunkDirX "Reverse"
                // and chunkRotate 1 becomes W, then S.
                if (thisChunk.chunkDirX == "Reverse" && !skipRotations)
                {
                    switch (dirFinal)
                    {
                        case "N":
                            dirFinal = "N";
                            break;
                        case "S":
                            dirFinal = "S";
                            break;
                        case "E":
                            dirFinal = "W";
                            break;
                        case "W":
                            dirFinal = "E";
                            break;
                    }
                }

                if (thisChunk.chunkDirY == "Reverse" && !skipRotations)
                {
                    switch (dirFinal)
                    {
                        case "N":
                            dirFinal = "S";
                            break;
                        case "S":
                            dirFinal = "N";
                            break;
                        case "E":
                            dirFinal = "E";
                            break;
                        case "W":
                            dirFinal = "W";
                            break;
                    }
                }

                // Only chunkRotate 1 is handled, mapping N→W, S→E, E→N, W→S.
                if (thisChunk.chunkRotate == 1 && !skipRotations)
                {
                    switch (dirFinal)
                    {
                        case "N":
                            dirFinal = "W";
                            break;
                        case "S":
                            dirFinal = "E";
                            break;
                        case "E":
                            dirFinal = "N";
                            break;
                        case "W":
                            dirFinal = "S";
                            break;
                    }
                }

                // Two-direction objects show a west facing by mirroring the east sprite through a
                // negative x scale. Four-direction objects get a dedicated sprite further down
                // instead.
                if(direction != string.Empty && !skipRotations && !newObjectRealScript.fourDirection)
                {
                    if(dirFinal == "W")
                    {
                        newObjectReal.transform.localScale = new Vector3(-newObjectReal.transform.localScale.x, newObjectReal.transform.localScale.y, newObjectReal.transform.localScale.z);
                    }
                }

                
                // coll may be null and is checked before each use here. The overlay collider is
                // taken from child 0. If that child or its collider is missing, the exception ends
                // the switch at that point and is swallowed.
                BoxCollider2D coll = newObjectReal.GetComponent<BoxCollider2D>();

                try
                {
                    BoxCollider2D collOverlay = newObjectReal.transform.GetChild(0).GetComponent<BoxCollider2D>();

                    switch (newObjectRealScript.colliderSize)
                    {

                        case "Wide":

                            if (coll != null)
                            {
                                coll.size = new Vector2(0.64f, 0.24f);
                                coll.offset = new Vector2(0, 0.04f);
                            }

                            collOverlay.size = new Vector2(0.56f, 0.64f);
                            collOverlay.offset = new Vector2(0, 0f);

                            break;
                            

                        case "Long":

                            if (coll != null)
                            {
                                coll.size = new Vector2(0.4f, 0.28f);
                                coll.offset = new Vector2(0, -0.18f);
                            }

                            collOverlay.size = new Vector2(0.56f, 1f);
                            collOverlay.offset = new Vector2(0, -0.08f);

                            break;

                        case "Huge":

                            if (coll != null)
                            {
                                coll.size = new Vector2(1.04f, 0.68f);
                                coll.offset = new Vector2(0, 0.02f);
                            }

                            collOverlay.size = new Vector2(1.12f, 1.12f);
                            collOverlay.offset = new Vector2(0, 0f);


                            // Huge objects get depth -2 + (y + 0.4) / 1000, e.g. y = 10 gives
                            // -1.9896, sorting them as if 0.4 units higher. The AdjustZ calls in
                            // the wall-shift branches below recompute z without this offset.
                            Vector3 hugePosition = new Vector3(newObjectReal.transform.position.x, newObjectReal.transform.position.y, -2f + (newObjectReal.transform.position.y + 0.4f) * 100f / 100000f);
                            newObjectReal.transform.position = hugePosition;

                            // Keeps child 0 a hair in front of its parent on z, matching what
                            // AdjustZ does.
                            newObjectReal.transform.GetChild(0).transform.localPosition = new Vector3(0, 0, -0.000001f);

                            break;

                        default:

                            if (coll != null)
                            {
                                coll.size = new Vector2(0.4f, 0.28f);
                                coll.offset = new Vector2(0, 0.06f);
                            }

                            collOverlay.size = new Vector2(0.56f, 0.56f);
                            collOverlay.offset = new Vector2(0, 0f);

                            break;
                    }
                }
                catch
                {
                    // no overlay collider
                }

                if (newObjectRealScript.attachedToWall)
                {
                    // Flags the neighbouring tile on the side opposite the final facing as near a
                    // door: W marks x+1, E marks x-1, S marks y+1, N marks y-1. Under the
                    // face-away rule above, that is the wall side.
                    TileData tileData = gc.tileInfo.GetTileData(newObjectRealScript.tr.position);

                    if (dirFinal == "W")
                    {
                        gc.tileInfo.tileArray[tileData.posX + 1, tileData.posY].isNearDoorGeneral = true;
                    }
                    else if (dirFinal == "E")
                    {
                        gc.tileInfo.tileArray[tileData.posX - 1, tileData.posY].isNearDoorGeneral = true;
                    }
                    else if (dirFinal == "S")
                    {
                        gc.tileInfo.tileArray[tileData.posX, tileData.posY + 1].isNearDoorGeneral = true;
                    }
                    else if (dirFinal == "N")
                    {
                        gc.tileInfo.tileArray[tileData.posX, tileData.posY - 1].isNearDoorGeneral = true;
                    }
                    
                }

                // Shift toward walls
                if (newObjectRealScript.shiftTowardWalls)
                {
                    // 99 marks an unset shift amount, replaced by the defaults N 0.24, S -0.16 and
                    // EW 0.12. Because shiftAmountS is subtracted, the default moves an object
                    // with a wall below it up by 0.16.
                    if(newObjectRealScript.shiftAmountN == 99f)
                    {
                        newObjectRealScript.shiftAmountN = 0.24f;
                    }

                    if(newObjectRealScript.shiftAmountS == 99)
                    {
                        newObjectRealScript.shiftAmountS = -0.16f;
                    }

                    if(newObjectRealScript.shiftAmountEW == 99)
                    {
                        newObjectRealScript.shiftAmountEW = 0.12f;
                    }

                    int tileInfoX = 0;
                    int tileInfoY = 0;
                    // Wall lookups here use the spawner's own position, not the object's current
                    // position. All four checks apply cumulatively, so walls above and at x-1 give
                    // y + 0.24 and x - 0.12.
                    tilemapWalls.GetTileAtPosition(new Vector2(transform.position.x, transform.position.y), out tileInfoX, out tileInfoY);

                    if (tileInfo.tileArray[tileInfoX, tileInfoY + 1].wallMaterial != String.Empty) { newObjectReal.transform.position = new Vector3(newObjectReal.transform.position.x, newObjectReal.transform.position.y + newObjectRealScript.shiftAmountN, newObjectReal.transform.position.z); }
                    if (tileInfo.tileArray[tileInfoX, tileInfoY - 1].wallMaterial != String.Empty) { newObjectReal.transform.position = new Vector3(newObjectReal.transform.position.x, newObjectReal.transform.position.y - newObjectRealScript.shiftAmountS, newObjectReal.transform.position.z); }
                    if (tileInfo.tileArray[tileInfoX - 1, tileInfoY].wallMaterial != String.Empty) { newObjectReal.transform.position = new Vector3(newObjectReal.transform.position.x - newObjectRealScript.shiftAmountEW, newObjectReal.transform.position.y, newObjectReal.transform.position.z); }
                    if (tileInfo.tileArray[tileInfoX + 1, tileInfoY].wallMaterial != String.Empty) { newObjectReal.transform.position = new Vector3(newObjectReal.transform.position.x + newObjectRealScript.shiftAmountEW, newObjectReal.transform.position.y, newObjectReal.transform.position.z); }


                    // Depth is recomputed because the shifts changed y.
                    AdjustZ(newObjectRealScript);
                }
                else if (newObjectRealScript.shiftTowardWallsExclusive)
                {

                    if (newObjectRealScript.shiftAmountN == 99f)
                    {
                        newObjectRealScript.shiftAmountN = 0.24f;
                    }

                    if (newObjectRealScript.shiftAmountS == 99)
                    {
                        newObjectRealScript.shiftAmountS = -0.16f;
                    }

                    if (newObjectRealScript.shiftAmountEW == 99)
                    {
                        newObjectRealScript.shiftAmountEW = 0.12f;
                    }

                    int tileInfoX = 0;
                    int tileInfoY = 0;
                    tilemapWalls.GetTileAtPosition(new Vector2(transform.position.x, transform.position.y), out tileInfoX, out tileInfoY);

                    // Exclusive variant: at most one shift. It only reacts to walls on the axis
                    // the object faces, so an N/S-facing object ignores side walls, and the first
                    // match in the order above, below, left, right wins.
                    if (tileInfo.tileArray[tileInfoX, tileInfoY + 1].wallMaterial != String.Empty && (dirFinal == "N" || dirFinal == "S"))
                    {
                        newObjectReal.transform.position = new Vector3(newObjectReal.transform.position.x, newObjectReal.transform.position.y + newObjectRealScript.shiftAmountN, newObjectReal.transform.position.z);
                    }
                    else if (tileInfo.tileArray[tileInfoX, tileInfoY - 1].wallMaterial != String.Empty && (dirFinal == "N" || dirFinal == "S"))
                    {
                        newObjectReal.transform.position = new Vector3(newObjectReal.transform.position.x, newObjectReal.transform.position.y - newObjectRealScript.shiftAmountS, newObjectReal.transform.position.z);
                    }
                    else if (tileInfo.tileArray[tileInfoX - 1, tileInfoY].wallMaterial != String.Empty && (dirFinal == "E" || dirFinal == "W"))
                    {
                        newObjectReal.transform.position = new Vector3(newObjectReal.transform.position.x - newObjectRealScript.shiftAmountEW, newObjectReal.transform.position.y, newObjectReal.transform.position.z);
                    }
                    else if (tileInfo.tileArray[tileInfoX + 1, tileInfoY].wallMaterial != String.Empty && (dirFinal == "E" || dirFinal == "W"))
                    {
                        newObjectReal.transform.position = new Vector3(newObjectReal.transform.position.x + newObjectRealScript.shiftAmountEW, newObjectReal.transform.position.y, newObjectReal.transform.position.z);
                    }

                    AdjustZ(newObjectRealScript);
                }
                else if (newObjectRealScript.objectName != "Door" && newObjectRealScript.objectName != "Window" && newObjectRealScript.objectName != "DoorHelper"
                    && newObjectRealScript.objectName != "DoorHelper2" && newObjectRealScript.objectName != "WindowHelper" && newObjectRealScript.objectName != "Counter" && newObjectRealScript.objectName != "Bars")
                {
                    // Every other object except doors, windows, their helpers, Counter and Bars
                    // has shiftAmountS forced to -0.16, overriding the prefab. A wall below then
                    // raises it 0.16. AdjustZ is not re-run, so z keeps the value from before this
                    // shift.
                    newObjectRealScript.shiftAmountS = -0.16f;

                    int tileInfoX = 0;
                    int tileInfoY = 0;
                    tilemapWalls.GetTileAtPosition(new Vector2(transform.position.x, transform.position.y), out tileInfoX, out tileInfoY);

                    if (tileInfo.tileArray[tileInfoX, tileInfoY - 1].wallMaterial != String.Empty) { newObjectReal.transform.position = new Vector3(newObjectReal.transform.position.x, newObjectReal.transform.position.y - newObjectRealScript.shiftAmountS, newObjectReal.transform.position.z); }
                }

                // Four Direction

                if (newObjectRealScript.fourDirection)
                {
                    // Unlike the sizing block above, this lookup is not inside a try, so a
                    // fourDirection prefab needs a child at index 0 with a BoxCollider2D.
                    BoxCollider2D collOverlay = newObjectReal.transform.GetChild(0).GetComponent<BoxCollider2D>();

                    if (dirFinal == "E")
                    {
                        // Sprites are looked up by objectName plus the facing letter, with "S"
                        // using the bare name; E and W also get narrower colliders.
                        newObjectRealScript.spr.SetSprite(newObjectRealScript.spr.GetSpriteIdByName(newObjectRealScript.objectName + "E"));

                        if (coll != null)
                        {
                            coll.size = new Vector2(0.32f, 0.28f);
                            coll.offset = new Vector2(-0f, 0.06f);
                        }

                        collOverlay.size = new Vector2(0.4f, 0.56f);
                        collOverlay.offset = new Vector2(0, 0f);
                    }
                    else if (dirFinal == "W")
                    {
                        newObjectRealScript.spr.SetSprite(newObjectRealScript.spr.GetSpriteIdByName(newObjectRealScript.objectName + "W"));

                        if (coll != null)
                        {
                            coll.size = new Vector2(0.32f, 0.28f);
                            coll.offset = new Vector2(0, 0.06f);
                        }

                        collOverlay.size = new Vector2(0.4f, 0.56f);
                        collOverlay.offset = new Vector2(0, 0f);
                    }
                    else if (dirFinal == "N")
                    {
                        newObjectRealScript.spr.SetSprite(newObjectRealScript.spr.GetSpriteIdByName(newObjectRealScript.objectName + "N"));
                    }
                    else if (dirFinal == "S")
                    {
                        newObjectRealScript.spr.SetSprite(newObjectRealScript.spr.GetSpriteIdByName(newObjectRealScript.objectName));
                    }



                }
                

                // Spawn Doors / Window Helpers
                Vector3 doorHelper1Position = Vector3.zero;
                // Helper positions depend on dirFinal. Helper 1 sits one tileSize beyond the
                // spawner in the facing direction; helper 2 sits a small offset that way (0.26 for
                // N, none for S, 0.14 for E/W). Both are 20 units further along z than the object.
                Vector3 doorHelper2Position = Vector3.zero;
                
                if (newObjectRealScript.objectName == "Door" || newObjectRealScript.objectName == "Window")
                {
                    switch (dirFinal)
                    {
                        case "N":
                            doorHelper1Position = new Vector3(transform.position.x, transform.position.y + TileInfo.tileSize, newObjectReal.transform.position.z + 20f);
                            doorHelper2Position = new Vector3(transform.position.x, transform.position.y + 0.26f, newObjectReal.transform.position.z + 20f);
                            break;

                        case "S":
                            doorHelper1Position = new Vector3(transform.position.x, transform.position.y - TileInfo.tileSize, newObjectReal.transform.position.z + 20f);
                            doorHelper2Position = new Vector3(transform.position.x, transform.position.y, newObjectReal.transform.position.z + 20f);
                            break;

                        case "E":
                            doorHelper1Position = new Vector3(transform.position.x + TileInfo.tileSize, transform.position.y, newObjectReal.transform.position.z + 20f);
                            doorHelper2Position = new Vector3(transform.position.x + 0.14f, transform.position.y, newObjectReal.transform.position.z + 20f);
                            break;

                        case "W":
                            doorHelper1Position = new Vector3(transform.position.x - TileInfo.tileSize, transform.position.y, newObjectReal.transform.position.z + 20f);
                            doorHelper2Position = new Vector3(transform.position.x - 0.14f, transform.position.y, newObjectReal.transform.position.z + 20f);
                            break;
                    }
                }

                // Stored after all rotation logic so the object keeps the same facing that chose
                // its sprite, colliders and helpers.
                newObjectRealScript.direction = dirFinal;

                if (newObjectRealScript.objectName == "Door")
                {
                    // A Door prefab needs children named exactly "DoorHelper" and "DoorHelper2".
                    // The helpers take ownedByID directly, not the owner resolved earlier, and
                    // record the spawner position.
                    GameObject doorHelper1 = newObjectReal.transform.FindChild("DoorHelper").gameObject;
                    DoorHelper doorHelper1Script = doorHelper1.GetComponent<DoorHelper>();
                    doorHelper1.transform.position = doorHelper1Position;
                    doorHelper1.name = "DoorHelper (" + newObjectRealScript.UID + ")"; ;
                    doorHelper1Script.objectName = "DoorHelper";
                    doorHelper1Script.owner = ownedByID;
                    doorHelper1Script.startingChunk = startingChunk;
                    doorHelper1Script.startingPosition = transform.position;
                    doorHelper1.transform.parent = newObjectReal.transform;

                    GameObject doorHelper2 = newObjectReal.transform.FindChild("DoorHelper2").gameObject;
                    DoorHelper2 doorHelper2Script = doorHelper2.GetComponent<DoorHelper2>();
                    doorHelper2.transform.position = doorHelper2Position;
                    doorHelper2.name = "DoorHelper2 (" + newObjectRealScript.UID + ")"; ;
                    doorHelper2Script.objectName = "DoorHelper2";
                    doorHelper2Script.owner = ownedByID;
                    doorHelper2Script.startingChunk = startingChunk;
                    doorHelper2Script.startingPosition = transform.position;
                    doorHelper2.transform.parent = newObjectReal.transform;

                    // The cast needs the component on a "Door" prefab to be a Door; the door and
                    // both helpers are then linked to each other in both directions.
                    Door newDoorScript = (Door)newObjectRealScript;
                    newDoorScript.doorHelper = doorHelper1Script;
                    doorHelper1Script.door = newDoorScript;
                    newDoorScript.doorHelper2 = doorHelper2Script;
                    doorHelper2Script.door = newDoorScript;
                    newDoorScript.direction = dirFinal;


                    if (dirFinal == "N" || dirFinal == "S")
                    {
                        // N/S doors get a wide collider and their sprite raised 0.12. E/W doors
                        // get a tall thin collider, the whole object raised 0.28, and the "DoorNS"
                        // sprite. coll is used here without a null check.
                        coll.size = new Vector2(0.64f, 0.4f);
                        coll.offset = new Vector2(0, 0.12f);
                        newDoorScript.spr.transform.position = 
                            new Vector3(newDoorScript.spr.transform.position.x, newDoorScript.spr.transform.position.y + 0.12f, newDoorScript.spr.transform.position.z);
                    }
                    else if (dirFinal == "W" || dirFinal == "E")
                    {

                        coll.size = new Vector2(0.24f, 0.84f);
                        coll.offset = new Vector2(0, -0.1f);

                        newObjectReal.transform.position = new Vector3(newObjectReal.transform.position.x, newObjectReal.transform.position.y + 0.28f, newObjectReal.transform.position.z);

                        newDoorScript.spr.SetSprite(newDoorScript.spr.GetSpriteIdByName("DoorNS"));
                    }

                    // This next set of functions is used to determine what type of door to create


                    if (extraVar == 1) //locked
                    {
                        // The hardening coroutine runs on the door's own MonoBehaviour, so
                        // destroying this spawner at the end does not stop it.
                        newDoorScript.Lock();

                        newDoorScript.StartCoroutine(newDoorScript.MakeDoorHard());
                    }

                    if (extraVar == 2) //entry
                    {
                        // Side-facing no-entry doors take the "NS" sprite variant; any extraVar
                        // outside 1–5 leaves a plain door.
                        string dir = String.Empty;
                        if (newDoorScript.direction == "E" || newDoorScript.direction == "W")
                        {
                            dir = "NS";
                        }

                        newDoorScript.spr.SetSprite("DoorNoEntry" + dir);

                        newDoorScript.doorType = "DoorNoEntry";

                    }

                    if (extraVar == 3) // random //Random locked, detonator, or normal
                    {
                        newDoorScript.LockOrDetonatorOrNo();
                    }

                    if (extraVar == 4) //detonator or no //Random detonator or normal
                    {
                        newDoorScript.DetonatorOrNo();
                    }
                    if (extraVar == 5) //detonator or lock //Detonator or locked
                    {
                       newDoorScript.LockOrDetonator();
                    }

                    int tileInfoX = 0;
                    int tileInfoY = 0;
                    tilemapWalls.GetTileAtPosition(new Vector2(transform.position.x, transform.position.y), out tileInfoX, out tileInfoY);

                    // The door's tile is relabelled "Door" with zero offsets. Wall tests compare
                    // against the empty string, so later spawners still treat this tile as a wall.
                    tileInfo.tileArray[tileInfoX, tileInfoY].wallMaterialOffset = 0;
                    tileInfo.tileArray[tileInfoX, tileInfoY].wallMaterialOffsetTop = 0;
                    tileInfo.tileArray[tileInfoX, tileInfoY].wallMaterial = "Door";

                }


                if (newObjectRealScript.objectName == "Window")
                {
                    // Windows use a single helper placed at the helper-1 position, one tile out in
                    // the facing direction, with the same ownership and position bookkeeping as
                    // door helpers.
                    GameObject windowHelper = newObjectReal.transform.FindChild("WindowHelper").gameObject;
                    WindowHelper windowHelperScript = windowHelper.GetComponent<WindowHelper>();
                    windowHelper.transform.position = doorHelper1Position;
                    windowHelper.name = "WindowHelper (" + newObjectRealScript.UID + ")"; ;
                    windowHelperScript.objectName = "WindowHelper";
                    windowHelperScript.owner = ownedByID;
                    windowHelperScript.startingChunk = startingChunk;
                    windowHelperScript.startingPosition = transform.position;
                    windowHelper.transform.parent = newObjectReal.transform;

                    Window newWindowScript = (Window)newObjectRealScript;
                    newWindowScript.windowHelperDir = dirFinal;
                    newWindowScript.windowHelper = windowHelperScript;
                    windowHelperScript.window = newWindowScript;

                    newWindowScript.direction = dirFinal;

                    int tileInfoX = 0;
                    int tileInfoY = 0;
                    tilemapWalls.GetTileAtPosition(new Vector2(transform.position.x, transform.position.y), out tileInfoX, out tileInfoY);

                    // N/S windows raise child 0 by 0.12. E/W windows are raised 0.28 overall and
                    // use the "WindowNS" sprite, like doors.
                    if (dirFinal == "N" || dirFinal == "S")
                    {
                        coll.size = new Vector2(0.64f, 0.44f);
                        coll.offset = new Vector2(0, 0.1f);
                        newObjectReal.transform.GetChild(0).transform.localPosition = new Vector3(0, 0.12f, -0.000001f);
                    }
                    else if (dirFinal == "W" || dirFinal == "E")
                    {
                        coll.size = new Vector2(0.24f, 0.84f);
                        coll.offset = new Vector2(0, -0.02f);
                        newObjectReal.transform.position =
                            new Vector3(newObjectReal.transform.position.x, newObjectReal.transform.position.y + 0.28f, newObjectReal.transform.position.z);

                        newWindowScript.spr.SetSprite(newWindowScript.spr.GetSpriteIdByName("WindowNS"));
                    }

                    tileInfo.tileArray[tileInfoX, tileInfoY].wallMaterialOffset = 0;
                    tileInfo.tileArray[tileInfoX, tileInfoY].wallMaterialOffsetTop = 0;
                    // The tile's original wall material is saved on the window before the tile is
                    // relabelled "Window"; swapping these two lines would store "Window" instead.
                    newWindowScript.wallMaterial = tileInfo.tileArray[tileInfoX, tileInfoY].wallMaterial;
                    tileInfo.tileArray[tileInfoX, tileInfoY].wallMaterial = "Window";

                }

                // Shifts up objects with thin collision boxes to match "Normal"
                if (newObjectRealScript.spr != null)
                {
                    if (newObjectRealScript.objectName != "Door" && newObjectRealScript.objectName != "Window")
                    {

                        // Bounds height is scaled by 100 and truncated. A height of 0.795 gives 79
                        // and triggers the shift, while 0.78 gives 78 and does not. The object
                        // moves up 0.08 and its collider offset moves down 0.08, so the collider
                        // stays put in world space. coll must be non-null here.
                        int spriteHeight = (int)(newObjectRealScript.spr.GetBounds().size.y * 100);
                        if (spriteHeight == 79)
                        {
                            newObjectRealScript.tr.position = new Vector3(newObjectRealScript.tr.position.x, newObjectRealScript.tr.position.y + 0.08f, newObjectRealScript.tr.position.z);
                            coll.offset = new Vector2(coll.offset.x, coll.offset.y - 0.08f);
                        }
                    }
                }

                // Obscure from fog of war
                if (newObjectRealScript.blocksView)
                {
                    // Layer 8 is the layer this code uses for view-blocking objects under fog of
                    // war.
                    newObjectReal.layer = 8;
                }

                




                // Lighting is delegated to the main spawner on the game controller once position
                // and facing are final.
                gc.spawnerMain.SetLighting(newObjectRealScript);

                // Spawn Shadow
                if (newObjectRealScript.spr != null && !newObjectRealScript.OnFloor)
                {
                    // The shadow coroutine is started on the new object, not on this spawner, so
                    // it outlives the Destroy below.
                    newObjectRealScript.StartCoroutine(newObjectRealScript.SpawnShadow());
                }



                

            }
        }
        // Runs whether the object was kept, rejected or never instantiated because of maxCount, so
        // each spawner fires once.
        spawned = true;
        Destroy(gameObject);
    }


    /// <summary>
    /// Sets depth from y, or puts floor objects on the "Floors" sorting layer. The empty catch
    /// swallows a missing child or sprite renderer.
    /// </summary>
    public void AdjustZ(ObjectReal objectReal)
    {

        try {

            if (!objectReal.OnFloor)
            {
                // Non-floor depth is -2 + y / 1000, e.g. y = 5 gives -1.995 and y = -3 gives
                // -2.003. Position is written before the child lookup, so it survives a missing
                // child.
                Vector3 newPosition = new Vector3(objectReal.transform.position.x, objectReal.transform.position.y, -2f + (objectReal.transform.position.y) * 100f / 100000f);
                objectReal.transform.position = newPosition;
                objectReal.transform.GetChild(0).transform.localPosition = new Vector3(0, 0, -0.000001f);

            }
            else
            {
                // For floor objects the sorting layer is set first, so a null spr throws before z
                // is changed and z keeps its prior value.
                objectReal.spr.GetComponent<Renderer>().sortingLayerName = "Floors";
                Vector3 newPosition = new Vector3(objectReal.transform.position.x, objectReal.transform.position.y, -0.3f);
                objectReal.transform.position = newPosition;
                // Child 0 sits 0.000001 in front of its parent on z.
                objectReal.transform.GetChild(0).transform.localPosition = new Vector3(0, 0, -0.000001f);
            }
        }
        catch
        {

        }
    }


    private void Update()
    {

    }
}

/*
 * Turns the spawner's rendered rectangle into wall tiles, and on hole levels into floor holes with
 * matching hole objects, then removes the spawner. spawn walks the renderer bounds tile by tile
 * and maps each sample point to tilemap indices. It picks wall material offsets from the wall name
 * and gc.levelTheme and writes them to the wall tilemap and tileInfo.tileArray. For Border walls
 * on hole levels, the eight direction flags decide which edge tiles stay walls. After the tile
 * pass, CreateHole builds a hole object whose collider is then trimmed or split to leave those
 * edges out, and registers a floor penalty object in gc's dictionary.
 */
using UnityEngine;

public class SpawnerWall : Spawner {

    /// <summary>
    /// Side and corner flags: on a hole level's starting chunk (startingChunk 0), a flagged edge or
    /// corner tile of a Border wall stays a wall instead of a hole. After the tile pass, each
    /// flagged side trims the hole collider on that side, while corner flags act only when no side
    /// flag is set.
    /// </summary>
    public bool chunkN;
    public bool chunkS;
    public bool chunkE;
    public bool chunkW;
    public bool chunkNE;
    public bool chunkNW;
    public bool chunkSE;
    public bool chunkSW;

    protected override void Awake(){
        base.Awake();
        // Set after base.Awake, so any value the base class assigns there is overwritten.
        spawnerType = "Wall";
    }

    /// <summary>
    /// Writes one tile per tile-sized step across the renderer bounds, then for Border walls on
    /// hole levels creates the hole object, and destroys the spawner on every path; an index above
    /// 159 aborts midway, leaving the tiles from earlier passes written.
    /// </summary>
    public override void spawn(string wallName){

        bool isVariationWall = true;
        // With extraVar 1 there is a 50% chance the whole body is skipped: no tile is written,
        // spawned stays unset and the spawner is only destroyed.
        if(extraVar == 1){
            if(gc.percentChance(50)){
                isVariationWall = false;
            }
        }

        //Stop from adjusting walls in boss chambers with holes
        if(isVariationWall){

            // Renderer.bounds is a world-space axis-aligned box, so for a rotated spawner the
            // loops cover the rotated footprint rather than the local scale.
            float minX = transform.gameObject.GetComponent<Renderer>().bounds.min.x;
            float maxX = transform.gameObject.GetComponent<Renderer>().bounds.max.x;
            float minY = transform.gameObject.GetComponent<Renderer>().bounds.min.y;
            float maxY = transform.gameObject.GetComponent<Renderer>().bounds.max.y;

            int row = 0;
            int column = 0;
            float xDistance = maxX - minX;
            float yDistance = maxY - minY;
            // Rounding absorbs float error in the span: a span of 3.999 tile sizes gives xTiles 4,
            // so the last column index checked below is 3.
            int xTiles = Mathf.RoundToInt(xDistance / TileInfo.tileSize);
            int yTiles = Mathf.RoundToInt(yDistance / TileInfo.tileSize);

            //Iterate through tiles
            bool wallChunk = true;
            // Each pass samples a point .32 in from the left or lower bound and steps by
            // TileInfo.tileSize until past the upper bound; column counts x passes and row counts
            // y passes, with row reset to 0 after each column.
            for (float x = minX + .32f; x < maxX; x += TileInfo.tileSize){

                for (float y = minY + .32f; y < maxY; y += TileInfo.tileSize){

                    bool border = false;

                    //First Chunk dungeon has no holes at edge in order to spawn a northern wall
                    if(gc.holeLevel && startingChunk == 0){

                        //border tiles will be holes unless this is a variation wall
                        if (column == xTiles-1){
                            if(chunkE == true){
                                border = true;
                            }
                        }
                        if (column == 0){
                            if(chunkW == true){
                                border = true;
                            }   
                        }
                        if (row == yTiles-1){
                            if(chunkN == true){
                                border = true;
                            }   
                        }
                        if (row == 0 ){
                            if(chunkS == true){
                                border = true;
                            }   
                        }


                        //corners
                        if (column == xTiles-1 && row == yTiles-1){
                            if(chunkNE == true){
                                border = true;
                            }
                        }
                        if (column == 0 && row == yTiles-1){
                            if(chunkNW == true){
                                border = true;
                            }
                        }
                        if (column == xTiles-1 && row == 0){
                            if(chunkSE == true){
                                border = true;
                            }   
                        }
                        if (column == 0 && row == 0 ){
                            if(chunkSW == true){
                                border = true;
                            }   
                        }
                    }
                    //Border Chunk, no variation
                    else if(gc.holeLevel){
                        //borders are holes
                        if (column == xTiles-1){
                            border = true;
                        }
                        if (column == 0){
                            border = true;
                        }
                        if (row == yTiles-1){
                            border = true;
                        }
                        if (row == 0 ){
                            border = true;
                        }
                    }

                    // Rounding writes back into the loop variables, so every step snaps to
                    // hundredths and float drift doesn't build up across tiles or change how many
                    // passes fit before the upper bound.
                    x = Mathf.Round(x*100)/100;
                    y = Mathf.Round(y*100)/100;
                    
                    int mapX;
                    int mapY;

                    // Converts the world point to tilemap indices through the out parameters; the
                    // same indices address the tilemaps and tileInfo.tileArray.
                    tilemapWalls.GetTileAtPosition(new Vector2(x, y), out mapX, out mapY);

                    // A sample past index 159 on either axis logs an error and stops the spawn
                    // here; tiles set in earlier passes stay, spawned is set and the spawner is
                    // destroyed.
                    if(mapX > 159 || mapY > 159){
                        Debug.LogError(this + " (Wall) out of bounds in " + transform.parent.GetComponent<Chunk>());
                        spawned = true;
                        Destroy (gameObject);
                        return;
                    }

                    int materialOffset = 0;
                    int materialOffsetTop = 0;
                    // Each named material picks a wall offset and a top offset from gc.levelTheme,
                    // and a theme outside 0 to 4 leaves both at 0. Normal, Wood and Steel also
                    // store the offsets in tileArray, while an empty or unknown name writes offset
                    // 0 without storing them.
                    switch(wallName){
                        case "":
                            tilemapWalls.SetTile(mapX, mapY, 0, 0);
                            break;
                        case "Normal":
                            switch(gc.levelTheme){
                                case 0:
                                    materialOffset = 0;
                                    materialOffsetTop = 0;
                                    break;
                                case 1:
                                    materialOffset = 116;
                                    materialOffsetTop = 259;
                                    break;
                                case 2:
                                    materialOffset = 148;
                                    materialOffsetTop = 329;
                                    break;
                                case 3:
                                    materialOffset = 156;
                                    materialOffsetTop = 399;
                                    break;
                                case 4:
                                    materialOffset = 164;
                                    materialOffsetTop = 469;
                                    break;
                            }
                            tilemapWalls.SetTile(mapX, mapY, 0, materialOffset);
                            tileInfo.tileArray[mapX,mapY].wallMaterialOffset = materialOffset;
                            tileInfo.tileArray[mapX,mapY].wallMaterialOffsetTop = materialOffsetTop;
                            break;
                        case "Border":
                            switch(gc.levelTheme){
                                case 0:
                                    materialOffset = 72;
                                    materialOffsetTop = 140;
                                    break;
                                case 1:
                                    materialOffset = 244;
                                    materialOffsetTop = 1015;
                                    break;
                                case 2:
                                    materialOffset = 220;
                                    materialOffsetTop = 1085;
                                    break;
                                case 3:
                                    materialOffset = 228;
                                    materialOffsetTop = 1155;
                                    break;
                                case 4:
                                    materialOffset = 236;
                                    materialOffsetTop = 1225;
                                    break;
                            }
                            if(gc.holeLevel){
                                // A tile becomes a hole when wallChunk is false, or in the
                                // starting chunk when it isn't a flagged border. Example: a 4 by 3
                                // Border wall in the starting chunk with only chunkN set keeps its
                                // top row of 4 tiles as walls and turns the other 8 into holes.
                                if(wallChunk == false || (border == false && startingChunk == 0)){

                                    // The hole exists only in floor data (floor tile 1, floor
                                    // offset 192, material "Hole"); no wall tile is written,
                                    // though wallMaterial below is still set to the wall name.
                                    int materialOffsetHole = 192;
                                    tileInfo.tileArray[mapX,mapY].hole = true;
                                    tilemapFloors.SetTile(mapX, mapY, 0, 1);
                                    tileInfo.tileArray[mapX,mapY].floorMaterialOffset = materialOffsetHole;
                                    tileInfo.tileArray[mapX,mapY].floorMaterial = "Hole";
                                }
                                else{
                                    tilemapWalls.SetTile(mapX, mapY, 0, materialOffset);
                                    tileInfo.tileArray[mapX,mapY].wallMaterialOffset = materialOffset;
                                    tileInfo.tileArray[mapX,mapY].wallMaterialOffsetTop = materialOffsetTop;
                                    tileInfo.tileArray[mapX,mapY].wallFrontVariation = true;
                                    if(startingChunk == 0 && gc.holeLevel){
                                        tilemapFloors2.SetTile(mapX, mapY, 0, 1);
                                    }
                                }
                            }
                            else{
                                tilemapWalls.SetTile(mapX, mapY, 0, materialOffset);
                                tileInfo.tileArray[mapX,mapY].wallMaterialOffset = materialOffset;
                                tileInfo.tileArray[mapX,mapY].wallMaterialOffsetTop = materialOffsetTop;
                                tileInfo.tileArray[mapX,mapY].wallFrontVariation = true;
                            }
                            break;
                        case "Wood":
                            switch(gc.levelTheme){
                                case 0:
                                    materialOffset = 36;
                                    materialOffsetTop = 70;
                                    break;
                                case 1:
                                    materialOffset = 130;
                                    materialOffsetTop = 539;
                                    break;
                                case 2:
                                    materialOffset = 172;
                                    materialOffsetTop = 609;
                                    break;
                                case 3:
                                    materialOffset = 180;
                                    materialOffsetTop = 679;
                                    break;
                                case 4:
                                    materialOffset = 188;
                                    materialOffsetTop = 749;
                                    break;
                            }
                            tilemapWalls.SetTile(mapX, mapY, 0, materialOffset);
                            tileInfo.tileArray[mapX,mapY].wallMaterialOffset = materialOffset;
                            tileInfo.tileArray[mapX,mapY].wallMaterialOffsetTop = materialOffsetTop;
                            break;
                        case "Steel":
                            switch(gc.levelTheme){
                                case 0:
                                    materialOffset = 108;
                                    materialOffsetTop = 210;
                                    break;
                                case 1:
                                    materialOffset = 138;
                                    materialOffsetTop = 819;
                                    break;
                                case 2:
                                    materialOffset = 196;
                                    materialOffsetTop = 868;
                                    break;
                                case 3:
                                    materialOffset = 204;
                                    materialOffsetTop = 917;
                                    break;
                                case 4:
                                    materialOffset = 212;
                                    materialOffsetTop = 966;
                                    break;
                            }
                            tilemapWalls.SetTile(mapX, mapY, 0, materialOffset);
                            tileInfo.tileArray[mapX,mapY].wallMaterialOffset = materialOffset;
                            tileInfo.tileArray[mapX,mapY].wallMaterialOffsetTop = materialOffsetTop;
                            break;
                        default:
                            tilemapWalls.SetTile(mapX, mapY, 0, 0);
                            break;
                    }
                    // Recorded for every tile reached, including ones turned into holes and the
                    // empty-name case.
                    tileInfo.tileArray[mapX,mapY].wallMaterial = wallName;

                    row += 1;
                }
                column += 1;
                row = 0;
            }
            spawned = true;

            //create hole(s) on border if needed
            if(type == "Border" && gc.holeLevel){


                Hole hole = null;
                BoxCollider2D holeCol = null;

                // A hole object is made for the starting chunk or when wallChunk is false;
                // otherwise hole stays null and the trimming below is skipped.
                if(startingChunk == 0 || wallChunk == false ){
                    hole = CreateHole();
                    holeCol = hole.GetComponent<BoxCollider2D>();
                }

                //Alter box corresponding to region, cut off edges, move box of hole
                if(gc.holeLevel && wallChunk == true && hole != null){
                    // Each flagged side narrows the collider by .64 and moves its centre .32 away
                    // from that side, so only that edge moves: a 2.56-wide box centred at x 0
                    // spans -1.28 to 1.28, and with chunkE it spans -1.28 to 0.64. Flagged sides
                    // stack, so chunkE plus chunkW trims both ends.
                    if(chunkE == true){
                        holeCol.size = new Vector2(holeCol.size.x - .64f, holeCol.size.y);
                        holeCol.transform.position = new Vector2(holeCol.transform.position.x - .32f, holeCol.transform.position.y);
                    }
                    if(chunkW == true){
                        holeCol.size = new Vector2(holeCol.size.x - .64f, holeCol.size.y);
                        holeCol.transform.position = new Vector2(holeCol.transform.position.x + .32f, holeCol.transform.position.y);
                    }
                    if(chunkN == true){
                        holeCol.size = new Vector2(holeCol.size.x, holeCol.size.y - .64f);
                        holeCol.transform.position = new Vector2(holeCol.transform.position.x, holeCol.transform.position.y - .32f);
                    }
                    if(chunkS == true){
                        holeCol.size = new Vector2(holeCol.size.x, holeCol.size.y - .64f);
                        holeCol.transform.position = new Vector2(holeCol.transform.position.x, holeCol.transform.position.y + .32f);
                    }


                    // For chunkNE the main collider loses .64 from its top, and a second hole, as
                    // tall as the original but .64 narrower on the right, fills the rest, so
                    // together they cover the box except its .64 by .64 top-right corner. The
                    // other corners mirror this. Several corner flags compound, since each reads
                    // the already-shrunk main collider.
                    if(chunkE == false && chunkW == false && chunkN == false && chunkS == false){
                        if(chunkNE == true){
                            holeCol.size = new Vector2(holeCol.size.x, holeCol.size.y - .64f);
                            holeCol.transform.position = new Vector2(holeCol.transform.position.x, holeCol.transform.position.y - .32f);
                            Hole newHole = CreateHole();
                            newHole.GetComponent<BoxCollider2D>().size = new Vector2(holeCol.size.x - .64f, holeCol.size.y + .64f);
                            newHole.GetComponent<BoxCollider2D>().transform.position = new Vector2(holeCol.transform.position.x - .32f, holeCol.transform.position.y + .32f);
                        }
                        if(chunkNW == true){
                            holeCol.size = new Vector2(holeCol.size.x, holeCol.size.y - .64f);
                            holeCol.transform.position = new Vector2(holeCol.transform.position.x, holeCol.transform.position.y - .32f);
                            Hole newHole = CreateHole();
                            newHole.GetComponent<BoxCollider2D>().size = new Vector2(holeCol.size.x - .64f, holeCol.size.y + .64f);
                            newHole.GetComponent<BoxCollider2D>().transform.position = new Vector2(holeCol.transform.position.x + .32f, holeCol.transform.position.y + .32f);
                        }
                        if(chunkSE == true){
                            holeCol.size = new Vector2(holeCol.size.x, holeCol.size.y - .64f);
                            holeCol.transform.position = new Vector2(holeCol.transform.position.x, holeCol.transform.position.y + .32f);
                            Hole newHole = CreateHole();
                            newHole.GetComponent<BoxCollider2D>().size = new Vector2(holeCol.size.x - .64f, holeCol.size.y + .64f);
                            newHole.GetComponent<BoxCollider2D>().transform.position = new Vector2(holeCol.transform.position.x - .32f, holeCol.transform.position.y - .32f);
                        }
                        if(chunkSW == true){
                            holeCol.size = new Vector2(holeCol.size.x, holeCol.size.y - .64f);
                            holeCol.transform.position = new Vector2(holeCol.transform.position.x, holeCol.transform.position.y + .32f);
                            Hole newHole = CreateHole();
                            newHole.GetComponent<BoxCollider2D>().size = new Vector2(holeCol.size.x - .64f, holeCol.size.y + .64f);
                            newHole.GetComponent<BoxCollider2D>().transform.position = new Vector2(holeCol.transform.position.x + .32f, holeCol.transform.position.y - .32f);
                        }
                    }


                }
            }
        }

        Destroy (gameObject);
    }

    /// <summary>
    /// Creates a floor penalty copying the spawner's position, rotation and scale, then a hole
    /// whose collider is sized from the spawner's scale; the returned Hole is already nested under
    /// gc.holesNest.
    /// </summary>
    public Hole CreateHole(){

        GameObject newPenalty = (GameObject) Instantiate(gc.spawnerMain.floorPenaltyPrefab, transform.position, Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z));
        newPenalty.transform.localScale = transform.localScale;
        newPenalty.transform.parent = gc.floorPenaltiesNest.transform;
        // The penalty is keyed by the incremented count, so keys continue from the last count and
        // Dictionary.Add throws if that key is already present.
        gc.floorPenaltiesCount += 1;
        gc.floorPenaltiesDic.Add(gc.floorPenaltiesCount, newPenalty);

        // The hole is placed at z -.7 with no rotation; a rotated spawner is handled instead by
        // swapping the scale axes below.
        Vector3 holePosition = new Vector3(transform.position.x, transform.position.y, -.7f);
        GameObject holeObject = (GameObject) Instantiate(gc.spawnerMain.holePrefab, holePosition, Quaternion.Euler(0, 0, 0));
        Hole hole = holeObject.GetComponent<Hole>();
        BoxCollider2D holeCol = holeObject.GetComponent<BoxCollider2D>();
        // transform.rotation.z is the quaternion's z component, not degrees, and a positive value
        // swaps the scale's x and y. Unrotated scale (5, 3) gives a size of 5×.64−.64 = 2.56 by
        // 3×.64−.48 = 1.44.
        if(transform.rotation.z > 0){
            holeCol.size = new Vector2((transform.localScale.y * .64f)-.64f, (transform.localScale.x * .64f )-.48f);
        }
        else{
            holeCol.size = new Vector2((transform.localScale.x * .64f)-.64f, (transform.localScale.y * .64f )-.48f);
        }
        // After sizing, the hole moves up .24, and the no-walk zone child gets the collider size
        // plus .64 on each axis, 3.2 by 2.08 in the example above.
        holeObject.transform.position = new Vector3(holeObject.transform.position.x, holeObject.transform.position.y + .24f, holeObject.transform.position.z);
        BoxCollider2D noWalkZoneCol = holeObject.transform.FindChild("HoleNoWalkZone").GetComponent<BoxCollider2D>();
        noWalkZoneCol.size = new Vector2(holeObject.GetComponent<BoxCollider2D>().size.x + .64f, holeObject.GetComponent<BoxCollider2D>().size.y + .64f);
        
        // Registered as a danger before being reparented under gc.holesNest.
        gc.spawnerMain.SpawnDanger(hole, "Hole", "HoleSize");
        hole.transform.parent = gc.holesNest.transform;
        return hole;
    }

    // Update is called once per frame
    void Update () {
	
	}
}

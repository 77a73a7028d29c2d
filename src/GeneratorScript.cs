/*
 * Builds an endlessly rising stack of rooms that follows this object's height. FixedUpdate calls
 * GenerateRoomIfRequired on every physics step. It destroys rooms that have fallen far below,
 * checks which level band the topmost room has reached, and then adds one room above the top when
 * none lies beyond the look-ahead distance. LvlHeightCheck and ChangeBackSprites swap the prefab
 * arrays and side-wall offsets that AddRoom reads, so a room uses whichever set was active when it
 * was built.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeneratorScript : MonoBehaviour {
    public GameObject[] availableRooms;
    public List<GameObject> currentRooms;
    private float screenWidthInPoints;

    /// <summary>
    /// Copied once when the component is created, so global_value.levelBeginings must already hold
    /// at least four values by then.
    /// </summary>
    float[] levelBounds = new float[] {global_value.levelBeginings[0], global_value.levelBeginings[1],
                                    global_value.levelBeginings[2], global_value.levelBeginings[3] };

    public GameObject[] Wall_Back_Prefabs;
    public GameObject[] Wall_L_R_Prefabs;
    public GameObject[] Earth_L_R_Prefabs;

    public GameObject[] backWall1;
    public GameObject[] sideWall1;
    public GameObject[] earth1;

    public GameObject[] backWall2;
    public GameObject[] sideWall2;
    public GameObject[] earth2;

    public GameObject[] backWall3;
    public GameObject[] sideWall3;
    public GameObject[] earth3;

    public GameObject[] backWall4;
    public GameObject[] sideWall4;
    public GameObject[] earth4;

    private Vector3 backwall_pos = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 leftwall_pos = new Vector3(-6.06f, 0.0f, 0);
    private Vector3 rightwall_pos = new Vector3(6.06f, 0.0f, 0);

    private Vector3 leftearth_pos = new Vector3(-8.75f, 0.0f, 0);
    private Vector3 rightearth_pos = new Vector3(8.75f, 0.0f, 0);

    void Start() {
        // The full visible width in world units, which is then used as the vertical distance for
        // both adding and removing rooms.
        float height = 2.0f * Camera.main.orthographicSize;
        screenWidthInPoints = height * Camera.main.aspect;
    }

	void FixedUpdate () {
        GenerateRoomIfRequired();
	}

    void AddRoom(float farhtestRoomEndY) {
        //change walls
        int rnd;

        int rndBackground = Random.Range(0, availableRooms.Length);
        GameObject room = Instantiate(availableRooms[rndBackground]);

        float roomWidth = 9.6f;
        // Rooms are 9.6 units tall and stacked on Y, so a room whose bottom is the current top
        // (say 19.2) gets its centre at 19.2 + 4.8 = 24.
        float roomCenter = farhtestRoomEndY + roomWidth * 0.5f;
        room.transform.position = new Vector3(0, roomCenter, 0);
        
        currentRooms.Add(room);

        Transform roomGO = room.GetComponent<Transform>();

        //back wall and left side walls
        rnd = Random.Range(0, Wall_Back_Prefabs.Length);
        GameObject back = Instantiate(Wall_Back_Prefabs[rnd]);
        
        back.transform.parent = roomGO;
        back.transform.localPosition = backwall_pos;

            // + left wall
        rnd = Random.Range(0, Wall_L_R_Prefabs.Length);
        GameObject wallLeft = Instantiate(Wall_L_R_Prefabs[rnd]);

        wallLeft.transform.parent = roomGO;
        wallLeft.transform.localPosition = leftwall_pos;
        // Turned 180 degrees about Z so the shared side-wall prefab faces the other way on the
        // left.
        wallLeft.transform.Rotate(new Vector3(0, 0, 180));
            // + right wall
        rnd = Random.Range(0, Wall_L_R_Prefabs.Length);
        GameObject wallRight = Instantiate(Wall_L_R_Prefabs[rnd]);

        wallRight.transform.parent = roomGO;
        wallRight.transform.localPosition = rightwall_pos;

        //Earth under walls
            rnd = Random.Range(0, Earth_L_R_Prefabs.Length);
        GameObject earthLeft = Instantiate(Earth_L_R_Prefabs[rnd]);
        earthLeft.transform.parent = roomGO;
        earthLeft.transform.localPosition = leftearth_pos;

            rnd = Random.Range(0, Earth_L_R_Prefabs.Length);
        GameObject earthRight = Instantiate(Earth_L_R_Prefabs[rnd]);
        earthRight.transform.parent = roomGO;
        earthRight.transform.localPosition = rightearth_pos;
        
        // The back wall sits at local zero, so its Y is the room centre. Its sprite is hidden for
        // centres strictly between levelBeginings[2] and that plus 130, and between
        // levelBeginings[3] + 2 and levelBeginings[3] + 134.
        if (back.transform.position.y > global_value.levelBeginings[2])
        {
            if (back.transform.position.y < global_value.levelBeginings[2] + 130)
            {
                back.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        if (back.transform.position.y > global_value.levelBeginings[3] + 2)
        {
            if (back.transform.position.y < global_value.levelBeginings[3] + 134)
            {
                back.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }

    void GenerateRoomIfRequired() {
        List<GameObject> roomsToRemove = new List<GameObject>();
        bool addRooms = true;

        float playerY = transform.position.y;
        // With Y at 10 and a width of 10, rooms ending below 0 are removed, and adding stops while
        // any room starts above 20.
        float removeRoomY = playerY - screenWidthInPoints;
        float addRoomY = playerY + screenWidthInPoints;

        // Starts at 0, so with no rooms the first room is centred at 4.8, and rooms below 0 never
        // raise this value.
        float farthestRoomEndY = 0;

        //remove the room that are too low and add the highest y pos in farthestroomendy
        foreach (var room in currentRooms) {
            float roomWidth = 9.6f;
            float roomStartY = room.transform.position.y - (roomWidth * 0.5f);
            float roomEndY = roomStartY + roomWidth;

            if (roomStartY > addRoomY) {
                addRooms = false;
            }

            if (roomEndY < removeRoomY) {
                roomsToRemove.Add(room);
            }

            farthestRoomEndY = Mathf.Max(farthestRoomEndY, roomEndY);
        }
        //if higher than there change all color of walls
        LvlHeightCheck(farthestRoomEndY);

        // Removal waits for its own loop because changing currentRooms inside the loop over it
        // would throw.
        foreach (var room in roomsToRemove) {
            currentRooms.Remove(room);
            Destroy(room);
        }

        if (addRooms) {
            AddRoom(farthestRoomEndY);
        }
    }

    public void LvlHeightCheck(float height)
    {     
        // Keeps the highest band whose bound lies below height + 4. With bounds 0, 100, 200 and
        // 300, a height of 196 gives 200, which is not above 200, so the band is 2.
        int LVLChecker = 1;
        int temp = 1; //copy of the prev lvlchecker element to see difference
        for (int i = 1; i <= 4; i++)
        {
            if (height + 4 > levelBounds[i - 1])
                LVLChecker = i;
        }
        // temp is reset to 1 on every call, so once the band is 2 or higher the arrays are
        // reassigned on every step. Band 1 keeps the arrays set in the Inspector.
        if (LVLChecker > temp)
        {
            ChangeBackSprites(LVLChecker);
            temp = LVLChecker;
        }
    }

    public void ChangeBackSprites(int lvl)
    {
        switch (lvl)
        {
            case 1:
                leftwall_pos = new Vector3(-6.06f, 0.0f, 0);
                rightwall_pos = new Vector3(6.06f, 0.0f, 0);
                Wall_Back_Prefabs = backWall1;
                Wall_L_R_Prefabs = sideWall1;
                Earth_L_R_Prefabs = earth1;
                break;
            case 2:
                leftwall_pos = new Vector3(-6.06f, 0.0f, 0);
                rightwall_pos = new Vector3(6.06f, 0.0f, 0);
                Wall_Back_Prefabs = backWall2;
                Wall_L_R_Prefabs = sideWall2;
                Earth_L_R_Prefabs = earth2;
                break;
            // Bands 3 and 4 pull the side walls in to ±5.64. Any other value leaves everything
            // unchanged.
            case 3:
                leftwall_pos = new Vector3(-5.64f, 0.0f, 0);
                rightwall_pos = new Vector3(5.64f, 0.0f, 0);
                Wall_Back_Prefabs = backWall3;
                Wall_L_R_Prefabs = sideWall3;
                Earth_L_R_Prefabs = earth3;
                break;
            case 4:
                leftwall_pos = new Vector3(-5.64f, 0.0f, 0);
                rightwall_pos = new Vector3(5.64f, 0.0f, 0);
                Wall_Back_Prefabs = backWall4;
                Wall_L_R_Prefabs = sideWall4;
                Earth_L_R_Prefabs = earth4;
                break;
        }


    }
}

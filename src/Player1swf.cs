/*
 * Drives an auto-running player on a rigidbody. FixedUpdate adds a custom downward acceleration,
 * moves the transform along its local X by movePower each step, and counts down a random timer
 * that spawns Enemy/Bard objects ahead. Update makes the main camera follow the player and uses
 * raycasts to keep the player from sinking below the highest surface under either edge. It also
 * switches colliders of nearby pieces on below the feet and off beside and above the body, and
 * extends the course from the shared Dconf.terrainEndPoint. Start must run before Update, because
 * it fills Dconf.ZDebugText and Dconf.mc_player1, which Update reads every frame.
 */
using System;
using System.Collections.Generic;
using pumpkin.display;
using UnityEngine;

[Serializable]
public class Player1swf : MonoBehaviour
{
    private int currentFrameID;
    private string currentFrameName;
    private int dead;
    /// <summary>
    /// Size unit for platform pieces: it sets their Y and Z scale and the width of gaps, 58 by
    /// default.
    /// </summary>
    private int grid;
    /// <summary>
    /// Holds the most recently instantiated enemy or cloud piece.
    /// </summary>
    private GameObject prid;
    /// <summary>
    /// Lowest Y the player's center may sit at, worked out from downward raycasts in Update. It is
    /// kept between frames, so while the player rises faster than 100 it holds its last value.
    /// </summary>
    private float playerPYMin;
    private float playerPYMin2;
    /// <summary>
    /// Downward acceleration added in every physics step.
    /// </summary>
    public int gravity;
    public int jumpPower;

    public int movePower;

    public int cameraPlayerPX;

    /// <summary>
    /// Jumps left before the next landing; each Fire1 press spends one.
    /// </summary>
    public int jumpCount;

    /// <summary>
    /// Number of flat starting clouds that createSafeCloud builds. It is set to 0 afterwards, so
    /// later calls return at once.
    /// </summary>
    public int safeCloud;

    /// <summary>
    /// Per-enemy countdowns in physics steps; of these, createBard reads only the Enemy1 entry.
    /// </summary>
    private Dictionary<string, int> frameCount;

    public Player1swf()
    {
        this.grid = 58;
        this.gravity = 2000;
        this.jumpPower = 750;
        this.movePower = 7;
        this.cameraPlayerPX = 200;
        this.jumpCount = 4;
        this.safeCloud = 3;
        this.frameCount = new Dictionary<string, int>();
    }

    public virtual void Awake()
    {
        // The integer Random.Range excludes its upper bound, so each countdown starts at 10 to 99.
        this.frameCount["Enemy1"] = UnityEngine.Random.Range(10, 100);
        this.frameCount["Enemy2"] = UnityEngine.Random.Range(10, 100);
        this.frameCount["Enemy3"] = UnityEngine.Random.Range(10, 100);
    }

    public virtual void createBard()
    {
        // Counts down once per FixedUpdate and spawns when the value goes below zero, so a start
        // of 10 spawns on the 11th step.
        this.frameCount["Enemy1"] = this.frameCount["Enemy1"] - 1;
        if (this.frameCount["Enemy1"] < 0)
        {
            // Resets to 100–199 steps, then places the enemy 1000–1199 units ahead of the player
            // at a height of 100–399.
            this.frameCount["Enemy1"] = UnityEngine.Random.Range(100, 200);
            this.prid = (GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Enemy/Bard"), new Vector3(base.transform.position.x + UnityEngine.Random.Range(1000, 1200), UnityEngine.Random.Range(100, 400), 0f), Quaternion.Euler(0f, 0f, 0f));
            this.prid.name = "Enemy1";
        }
    }

    public virtual void createSafeCloud()
    {
        if (this.safeCloud == 0)
        {
            return;
        }
        // Each cloud is 15 pieces laid end to end from terrainEndPoint.x: a left cap 50 wide, 13
        // middle pieces 40 wide and a right cap 50 wide. That gives 50 + 520 + 50 = 620 units per
        // cloud, all at Y -150.
        for (int i = 1; i <= this.safeCloud; i++)
        {
            int pieceCount = 15;
            int cloudY = -150;
            for (int j = 1; j <= pieceCount; j++)
            {
                if (j == 1)
                {
                    // The center is the current end point plus half the piece width, so each piece
                    // starts where the last one ended; the end point then advances by that width.
                    this.prid = (GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Floor/KumoLeft"), new Vector3((Dconf.terrainEndPoint.x + 50f) - 25f, cloudY, 0f), Quaternion.Euler(0f, 0f, 180f));
                    this.prid.transform.localScale = new Vector3(50f, this.grid, this.grid);
                    Dconf.terrainEndPoint.x = Dconf.terrainEndPoint.x + 50f;
                }
                else if (j == pieceCount)
                {
                    this.prid = (GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Floor/KumoRight"), new Vector3((Dconf.terrainEndPoint.x + 50f) - 25f, cloudY, 0f), Quaternion.Euler(0f, 0f, 180f));
                    this.prid.transform.localScale = new Vector3(50f, this.grid, this.grid);
                    Dconf.terrainEndPoint.x = Dconf.terrainEndPoint.x + 50f;
                }
                else
                {
                    this.prid = (GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Floor/KumoMid"), new Vector3((Dconf.terrainEndPoint.x + 40f) - 20f, cloudY, 0f), Quaternion.Euler(0f, 0f, 180f));
                    this.prid.transform.localScale = new Vector3(40f, this.grid, this.grid);
                    Dconf.terrainEndPoint.x = Dconf.terrainEndPoint.x + 40f;
                }
                this.prid.transform.parent = Dconf._Floor.transform;
            }
        }
        // After the clouds, leaves a gap of four grid units (232 with the default grid) before the
        // next terrain.
        Dconf.terrainEndPoint.x = Dconf.terrainEndPoint.x + 4 * this.grid;
        this.safeCloud = 0;
    }

    public virtual void FixedUpdate()
    {
        this.createBard();
        // Added as acceleration, so the pull does not depend on the rigidbody's mass.
        base.rigidbody.AddForce(new Vector3(0f, -this.gravity, 0f), ForceMode.Acceleration);
        base.transform.Translate(this.movePower, 0f, 0f);
    }

    public virtual void Main()
    {
    }

    public virtual void OnCollisionEnter(Collision info)
    {
        if (info.gameObject.name.IndexOf("Kumo") >= 0)
        {
            if (base.rigidbody.velocity.y < 0f)
            {
                // Clears only a downward velocity, so touching a cloud while still rising keeps
                // the jump going.
                base.rigidbody.velocity = Vector3.zero;
            }
            // A Jump in progress is left alone; any other action returns to Default, which Update
            // maps to the run clip.
            if (Dconf.playerAction != "Jump")
            {
                Dconf.playerAction = "Default";
            }
            // Landing on a cloud gives back the 4 jumps that Start gives.
            this.jumpCount = 4;
        }
    }

    public virtual void OnTriggerEnter(Collider info)
    {
        if (info.gameObject.name == "_Floor")
        {
            Dconf.mc_player1.gotoAndPlay("run");
        }
    }

    public virtual void Start()
    {
        Dconf.ZDebugText = (TextMesh) GameObject.Find("ZDebugText").GetComponent(typeof(TextMesh));
        // Both objects are cached in Dconf; Update writes the debug text and drives the player
        // clip every frame.
        Dconf.mc_player1 = ((MovieClipBehaviour) GameObject.Find("_Player1/Player1swf").GetComponent(typeof(MovieClipBehaviour))).movieClip;
        this.dead = 0;
        this.jumpCount = 4;
        this.safeCloud = 3;
        Dconf.playerAction = "Default";
    }

    public virtual void Update()
    {
        Dconf.ZDebugText.text = "|rx:" + base.rigidbody.velocity.x + "\n|ry:" + base.rigidbody.velocity.y;
        Vector3 cameraPosition = Camera.main.transform.position;
        // Keeps the camera cameraPlayerPX units (200 by default) to the right of the player.
        cameraPosition.x = base.transform.position.x + this.cameraPlayerPX;
        Camera.main.transform.position = cameraPosition;
        // The camera follows the player's Y only up to 100; above that height it stays at 100.
        if (base.transform.position.y <= 100f)
        {
            Vector3 followPosition = Camera.main.transform.position;
            followPosition.y = base.transform.position.y;
            Camera.main.transform.position = followPosition;
        }
        else
        {
            Vector3 limitedPosition = Camera.main.transform.position;
            limitedPosition.y = 100f;
            Camera.main.transform.position = limitedPosition;
        }
        RaycastHit leftHit;
        RaycastHit rightHit;
        RaycastHit contactHit;
        // Ground height is resampled only while the player is not rising faster than 100. This way
        // a strong jump is not snapped back onto the platform it just left.
        if (base.rigidbody.velocity.y <= 100f)
        {
            if (Physics.Raycast(new Vector3(base.transform.position.x - (base.transform.localScale.x * 0.5f), base.transform.position.y, base.transform.position.z), Vector3.down, out leftHit, (base.transform.localScale.y * 0.5f) + 1200f))
            {
                // Adds half the hit object's height and half the player's height to the hit
                // object's Y, then subtracts 1, giving the Y at which the player would rest on it.
                // For example, a piece at Y 0 with scale 58 and a player 100 tall gives 0 + 29 +
                // 50 - 1 = 78.
                this.playerPYMin = (((leftHit.transform.gameObject.transform.position.y + (leftHit.transform.gameObject.transform.localScale.y * 0.5f)) + (base.transform.localScale.y * 0.5f)) - 1f);
            }
            else
            {
                // With nothing below, the floor drops to 2001 under the camera, so the player
                // falls freely.
                this.playerPYMin = (Camera.main.transform.position.y - 2000f) - 1f;
            }
            if (Physics.Raycast(new Vector3(base.transform.position.x + (base.transform.localScale.x * 0.5f), base.transform.position.y, base.transform.position.z), Vector3.down, out rightHit, (base.transform.localScale.y * 0.5f) + 1200f))
            {
                this.playerPYMin2 = (((rightHit.transform.gameObject.transform.position.y + (rightHit.transform.gameObject.transform.localScale.y * 0.5f)) + (base.transform.localScale.y * 0.5f)) - 1f);
            }
            else
            {
                this.playerPYMin2 = (Camera.main.transform.position.y - 2000f) - 1f;
            }
            // Keeps the higher of the two edge results, so a player standing half over a gap is
            // still held up.
            if (this.playerPYMin < this.playerPYMin2)
            {
                this.playerPYMin = this.playerPYMin2;
            }
        }
        // If the player has sunk more than 1 below the floor value, it is lifted to exactly floor
        // minus 1.
        if (base.transform.position.y < (this.playerPYMin - 1f))
        {
            Vector3 playerPosition = base.transform.position;
            playerPosition.y = this.playerPYMin - 1f;
            base.transform.position = playerPosition;
        }
        // Three short casts down from the bottom edge (left, right and center) enable the
        // colliders of pieces right under the feet, so the player can land on them.
        if (Physics.Raycast(new Vector3(base.transform.position.x - (base.transform.localScale.x * 0.5f), base.transform.position.y - (base.transform.localScale.y * 0.5f), base.transform.position.z), Vector3.down, out contactHit, base.transform.localScale.y * 0.5f))
        {
            contactHit.transform.gameObject.collider.enabled = true;
        }
        if (Physics.Raycast(new Vector3(base.transform.position.x + (base.transform.localScale.x * 0.5f), base.transform.position.y - (base.transform.localScale.y * 0.5f), base.transform.position.z), Vector3.down, out contactHit, base.transform.localScale.y * 0.5f))
        {
            contactHit.transform.gameObject.collider.enabled = true;
        }
        if (Physics.Raycast(new Vector3(base.transform.position.x, base.transform.position.y - (base.transform.localScale.y * 0.5f), base.transform.position.z), Vector3.down, out contactHit, base.transform.localScale.y * 0.5f))
        {
            contactHit.transform.gameObject.collider.enabled = true;
        }
        // Casts to the right from the top, from just above the bottom and from the middle disable
        // colliders of pieces ahead, so the player passes through them instead of hitting their
        // sides.
        if (Physics.Raycast(new Vector3(base.transform.position.x, base.transform.position.y + (base.transform.localScale.y * 0.5f), base.transform.position.z), Vector3.right, out contactHit, (base.transform.localScale.x * 0.5f) + 20f))
        {
            contactHit.transform.gameObject.collider.enabled = false;
        }
        if (Physics.Raycast(new Vector3(base.transform.position.x, (base.transform.position.y - (base.transform.localScale.y * 0.5f)) + 2f, base.transform.position.z), Vector3.right, out contactHit, (base.transform.localScale.x * 0.5f) + 20f))
        {
            contactHit.transform.gameObject.collider.enabled = false;
        }
        if (Physics.Raycast(new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z), Vector3.right, out contactHit, (base.transform.localScale.x * 0.5f) + 20f))
        {
            contactHit.transform.gameObject.collider.enabled = false;
        }
        // Upward casts from both edges, and from one full width behind, reach 400 past the top and
        // disable pieces overhead, so the player can jump up through them.
        if (Physics.Raycast(new Vector3(base.transform.position.x - (base.transform.localScale.x * 0.5f), base.transform.position.y, base.transform.position.z), Vector3.up, out contactHit, (base.transform.localScale.y * 0.5f) + 400f))
        {
            contactHit.transform.gameObject.collider.enabled = false;
        }
        if (Physics.Raycast(new Vector3(base.transform.position.x + (base.transform.localScale.x * 0.5f), base.transform.position.y, base.transform.position.z), Vector3.up, out contactHit, (base.transform.localScale.y * 0.5f) + 400f))
        {
            contactHit.transform.gameObject.collider.enabled = false;
        }
        if (Physics.Raycast(new Vector3(base.transform.position.x - base.transform.localScale.x, base.transform.position.y, base.transform.position.z), Vector3.up, out contactHit, (base.transform.localScale.y * 0.5f) + 400f))
        {
            contactHit.transform.gameObject.collider.enabled = false;
        }
        this.createSafeCloud();
        // Keeps at least 2000 units of terrain generated ahead of the player.
        if (Dconf.terrainEndPoint.x < (base.transform.position.x + 2000f))
        {
            // The integer bounds are exclusive, so this gives 5–15 pieces and a gap of 2–5 grid
            // units (116–290 by default).
            int pieceCount = UnityEngine.Random.Range(5, 16);
            int minHeight = 0;
            int maxHeight = 700;
            int spacing = UnityEngine.Random.Range(300, 501);
            int gap = UnityEngine.Random.Range(2, 6) * this.grid;
            // The height moves from the last end point by -5 to 5 half-grid steps; for example, 3
            // steps from 100 gives 100 + 3 × 29 = 187.
            int height = (int) (Dconf.terrainEndPoint.y + (UnityEngine.Random.Range(-5, 6) * (this.grid * 0.5f)));
            int piece = 1;
            while (piece <= pieceCount)
            {
                if (piece == 1)
                {
                    this.prid = (GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Floor/KumoLeft"), new Vector3((Dconf.terrainEndPoint.x + 50f) - 25f, height, 0f), Quaternion.Euler(0f, 0f, 180f));
                    this.prid.transform.localScale = new Vector3(50f, this.grid, this.grid);
                    Dconf.terrainEndPoint.x = Dconf.terrainEndPoint.x + 50f;
                }
                else if (piece == pieceCount)
                {
                    this.prid = (GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Floor/KumoRight"), new Vector3((Dconf.terrainEndPoint.x + 50f) - 25f, height, 0f), Quaternion.Euler(0f, 0f, 180f));
                    this.prid.transform.localScale = new Vector3(50f, this.grid, this.grid);
                    Dconf.terrainEndPoint.x = Dconf.terrainEndPoint.x + 50f;
                }
                else
                {
                    this.prid = (GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Floor/KumoMid"), new Vector3((Dconf.terrainEndPoint.x + 40f) - 20f, height, 0f), Quaternion.Euler(0f, 0f, 180f));
                    this.prid.transform.localScale = new Vector3(40f, this.grid, this.grid);
                    Dconf.terrainEndPoint.x = Dconf.terrainEndPoint.x + 40f;
                }
                this.prid.transform.parent = Dconf._Floor.transform;
                piece++;
            }
            // The clamp to 0–700 happens after the pieces are placed, so it limits the stored
            // start height for the next segment only.
            if (height < minHeight)
            {
                height = minHeight;
            }
            if (height > maxHeight)
            {
                height = maxHeight;
            }
            Dconf.terrainEndPoint.x = Dconf.terrainEndPoint.x + gap;
            Dconf.terrainEndPoint.y = height;
        }
        // When dead is 1, a player with 100 or more coins is offered the Continue window, and any
        // other player gets Result; both paths pause the game.
        if ((this.dead == 1) && (Dconf.coin >= 100))
        {
            Dconf.ChangeWindow("Continue");
            Dconf.GamePause();
        }
        else if (this.dead == 1)
        {
            Dconf.ChangeWindow("Result");
            Dconf.GamePause();
        }
        if (Input.GetButtonDown("Fire1") && (this.jumpCount > 0))
        {
            AudioManager.AudioFX("Button2", 0.6f);
            // Replaces any falling speed with straight-up jumpPower; the Vector2 converts to a
            // Vector3 with Z 0.
            base.rigidbody.velocity = new Vector2(0f, this.jumpPower);
            print("モーション切り替え:jump");
            Dconf.playerAction = "Jump";
            this.jumpCount--;
        }
        // Any downward speed beyond 1 becomes Fall, which also replaces Jump once the player
        // starts descending.
        if (base.rigidbody.velocity.y < -1f)
        {
            Dconf.playerAction = "Fall";
        }
        Vector3 velocity = base.rigidbody.velocity;
        // X velocity is cleared every frame, because forward motion comes only from the transform
        // move in FixedUpdate.
        velocity.x = 0f;
        base.rigidbody.velocity = velocity;
        // A label ending in _end restarts its base clip by cutting the last 4 characters; for
        // example, run_end plays run.
        if (Dconf.mc_player1.currentLabel.IndexOf("_end") >= 0)
        {
            Dconf.mc_player1.gotoAndPlay(Dconf.mc_player1.currentLabel.Substring(0, Dconf.mc_player1.currentLabel.Length - 4));
        }
        // Each action string maps to one clip label. gotoAndPlay is called only when the label
        // differs, so a clip that is already playing is not restarted each frame.
        if ((Dconf.playerAction == "Default") && (Dconf.mc_player1.currentLabel != "run"))
        {
            Dconf.mc_player1.gotoAndPlay("run");
        }
        if ((Dconf.playerAction == "Jump") && (Dconf.mc_player1.currentLabel != "jump"))
        {
            Dconf.mc_player1.gotoAndPlay("jump");
        }
        if ((Dconf.playerAction == "Fall") && (Dconf.mc_player1.currentLabel != "fall"))
        {
            Dconf.mc_player1.gotoAndPlay("fall");
        }
    }
}

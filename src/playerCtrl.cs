/*
 * Drives a touch-controlled first-person building sandbox. Each frame, touches are read as a
 * virtual stick in the lower left that feeds FirstPersonController and as place and jump buttons
 * on the right. A raycast from the screen centre also moves a preview ghost for the active tool.
 * Setter methods pick one tool among wood, cement and brick blocks, a ragdoll guy, a remover, a
 * shell launcher and a rocket. PlaceSelected then builds, removes or fires at the ghost. Hidden
 * ghosts are parked at their starting positions, and fired projectiles stay unavailable until
 * collisionBoom calls FixShot. Blocks under BlockHolder can be saved to and loaded from
 * PlayerPrefs, and the menu and tool panels each close the other before opening.
 */
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class playerCtrl : MonoBehaviour
{

    /// <summary>
    /// Chooses which of the two store pages BridalorGames opens.
    /// </summary>
    public bool AMAZON;
    /// <summary>
    /// Copy of the "Grass" preference read in Start; 0 switches terrain detail off at startup.
    /// </summary>
    int grassOn;
    public Toggle grassToggle;
    public GameObject MenuObs;
    bool MenuOpen;

    /// <summary>
    /// Parent of every placed block; SaveBlocks writes only its direct children and LoadBlocks
    /// clears and refills it.
    /// </summary>
    public Transform BlockHolder;

    public GameObject ToolSelector;
    bool ToolsOpen;
    int Selected;
    /// <summary>
    /// The on-screen stick knob, treated as being in the same pixel space as touch positions.
    /// </summary>
    public Transform Joy;
    /// <summary>
    /// Rest position of the knob, captured in Start and used as the stick's centre.
    /// </summary>
    Vector3 joyStart;
    float H;
    float V;

    FirstPersonController FPC;

    GameObject SelectedFab;
    public GameObject woodFab;
    public GameObject cementFab;
    public GameObject brickFab;
    public GameObject guyFab;
    public GameObject launcherMesh;
    public Image SelectedImage;
    public Sprite woodIcon;
    public Sprite cementIcon;
    public Sprite brickIcon;
    public Sprite guyIcon;
    public Sprite removeIcon;
    public Sprite launcherIcon;
    public Sprite rocketIcon;
    Camera Cam;

    /// <summary>
    /// Tool flags: every setter leaves exactly one of these five true, and isABlock starts true in
    /// Start.
    /// </summary>
    bool isABlock;
    bool isRagdoll;
    bool removeMode;
    bool launcherMode;
    bool rocketMode;

    /// <summary>
    /// The ghosts are parked outside play, at their positions captured in Start, whenever they are
    /// hidden.
    /// </summary>
    public Transform ghostGuy;
    public Transform ghostBlock;
    /// <summary>
    /// First four children of ghostBlock, probed in ShowGhost to snap a ground-placed block beside
    /// an existing one.
    /// </summary>
    Transform ghostChild1;
    Transform ghostChild2;
    Transform ghostChild3;
    Transform ghostChild4;

    /// <summary>
    /// Built in Start as layer 8 only; used for the centre-screen raycasts and the snapping probes.
    /// </summary>
    LayerMask blockLayer;
    /// <summary>
    /// fingerId currently steering, or -1 when no finger is; lets a drag keep steering after it
    /// leaves the zone where a stick touch must begin.
    /// </summary>
    public int joyFinger;
    /// <summary>
    /// Cleared when the shell or rocket is fired and set again only in FixShot.
    /// </summary>
    bool canShoot;

    /// <summary>
    /// True while the block, guy or red ghost has been moved into view; HideGhosts resets only the
    /// ghosts whose flag is set, and placement needs the matching flag.
    /// </summary>
    bool GBA;
    bool GGA;
    bool GRA;
    /// <summary>
    /// Parking positions for the block and guy ghosts; bsp also parks redGhost.
    /// </summary>
    Vector3 bsp;
    Vector3 gsp;

    public Rigidbody Shell;
    /// <summary>
    /// The shell's parent when the scene starts; FixShot puts the shell back under it and launch
    /// sounds play from it.
    /// </summary>
    Transform launcherTip;

    public GameObject myRocket;
    Rigidbody RRB;
    collisionBoom RCB;
    public AudioClip launcherSound;
    public AudioClip missleSound;
    public AudioClip clickSound;

    public Transform redGhost;

    /// <summary>
    /// Destroyed by MenuOff 0.1 seconds after Start.
    /// </summary>
    public GameObject Cover;

    /// <summary>
    /// Built fresh by SaveBlocks as "type|x|y|z/" per block.
    /// </summary>
    string BlockSave;

    public GameObject gamesButton;
    public GameObject Building;
    public GameObject BuildingButton;



    void Start()
    {
        // The rocket needs both a Rigidbody and a collisionBoom; PlaceSelected and FixShot use
        // these cached references.
        RRB = myRocket.GetComponent<Rigidbody>();
        RCB = myRocket.GetComponent<collisionBoom>();
        Selected = 1;
        launcherMesh.SetActive(false);
        // Captured before anything moves the ghosts, so these stay the positions they are returned
        // to when hidden.
        bsp = ghostBlock.position;
        gsp = ghostGuy.position;
        launcherTip = Shell.transform.parent;
        canShoot = true;
        joyFinger = -1;
        SelectedFab = woodFab;
        FPC = GetComponent<FirstPersonController>();
        grassOn = PlayerPrefs.GetInt("Grass", 1);
        joyStart = Joy.position;
        isABlock = true;
        // Caches an interstitial so MenuSwitch can show the games button only when one is ready.
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);

        // With the preference at 1 nothing is changed here, leaving the scene's own toggle state
        // and detail density.
        if (grassOn == 0)
        {
            grassToggle.isOn = false;
            Terrain.activeTerrain.detailObjectDensity = 0f;
        }
        // MenuOff runs 0.1 seconds later to hide the menu and destroy Cover.
        Invoke("MenuOff", 0.1f);
        Cam = Camera.main;
        ToolSelector.SetActive(false);

        // Sets bit 8 only, so the masked raycasts and overlaps see only colliders on layer 8.
        blockLayer = 1 << 8;


        // ghostBlock must have at least four children or GetChild throws here.
        ghostChild1 = ghostBlock.GetChild(0);
        ghostChild2 = ghostBlock.GetChild(1);
        ghostChild3 = ghostBlock.GetChild(2);
        ghostChild4 = ghostBlock.GetChild(3);
    }

    void Update()
    {
        // Cleared each frame and filled only when a finger steers the stick during CheckFinger.
        H = 0f;
        V = 0f;

        // In the Windows editor the E key acts as the place button.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                PlaceSelected();
            }
        }

        // Every touch is handled each frame, so a finger can steer the stick while another presses
        // the buttons.
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                CheckFinger(i);
            }
        }
        // Only the block, guy and remover tools show a ghost; the launcher and rocket show none.
        if (isABlock || isRagdoll || removeMode)
        {
            ShowGhost();
        }
    }



    /// <summary>
    /// Sorts one touch into screen zones. The top 10 percent of the screen is ignored unless it is
    /// the steering finger. A new finger claims the stick only inside the left 30 percent and
    /// bottom 30 percent, for example x &lt; 576 and y &lt; 324 on 1920 by 1080. The right 20
    /// percent holds the buttons.
    /// </summary>
    void CheckFinger(int F)
    {
        Touch T = Input.GetTouch(F);



        if (T.position.y < Screen.height * 0.9f || T.fingerId == joyFinger)
        {
            if (T.position.x < Screen.width * 0.3f || T.fingerId == joyFinger)
            {
                // Ending the touch recentres the knob and frees the stick for the next finger.
                if (T.phase == TouchPhase.Ended)
                {
                    Joy.position = joyStart;
                    joyFinger = -1;
                    return;
                }
                else
                {
                    if (T.position.y < Screen.height * 0.3f || T.fingerId == joyFinger)
                    {
                        joyFinger = T.fingerId;
                        // Normalising keeps only the direction: a touch 100 pixels right of centre
                        // gives H = 1 and V = 0 and puts the knob 25 pixels right; a touch exactly
                        // on the centre normalises to zero.
                        Vector3 Dir = new Vector3(T.position.x, T.position.y, 0f) - joyStart;
                        Dir.Normalize();
                        H = Dir.x;
                        V = Dir.y;
                        Joy.position = joyStart + Dir * 25f;
                        FPC.horizontal = H;
                        FPC.vertical = V;
                    }
                }
            }
            // Only TouchPhase.Began counts, so holding a finger down places or jumps once per
            // touch.
            if (T.position.x > Screen.width * 0.8f && T.phase == TouchPhase.Began)
            {
                if (T.position.y < Screen.height * 0.45f)
                {
                    // On a 1080-pixel-high screen, y from about 194 up to 486 places and y at or
                    // below about 194 jumps.
                    if (T.position.y > Screen.height * 0.18f)
                    {
                        PlaceSelected();
                    }
                    else
                    {
                        Jump();
                    }
                }
            }
        }

    }

    void ShowGhost()
    {
        // The same screen-centre ray is used again in PlaceSelected for removal.
        Ray R = Cam.ScreenPointToRay(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
        RaycastHit RH;
        // The hit result is not used directly; when nothing is hit, RH keeps a null collider,
        // which the next check catches.
        Physics.Raycast(R, out RH, 100f, blockLayer);
        if (RH.collider)
        {
            if (removeMode)
            {
                if (RH.collider.CompareTag("Block") || RH.collider.CompareTag("Build"))
                {
                    // GRA marks the red ghost as out, so HideGhosts parks it again.
                    GRA = true;
                    redGhost.position = RH.collider.transform.position;
                    redGhost.rotation = RH.collider.transform.rotation;
                }
                else
                {
                    redGhost.position = bsp;
                }
            }
            if (Vector3.Distance(this.transform.position, RH.point) < 100f)
            {
                if (isABlock)
                {
                    if (RH.collider.CompareTag("Block") || RH.collider.CompareTag("Build"))
                    {
                        if (!GBA)
                        {
                            GBA = true;
                        }
                        ghostBlock.position = RH.collider.transform.position;
                        // Pushes the ghost 4 units off the hit face: a block at (0,2,0) hit on its
                        // top face, normal (0,1,0), puts the ghost at (0,6,0).
                        ghostBlock.position = RH.collider.transform.position + RH.normal * 4f;
                    }
                    if (RH.collider.CompareTag("Ground"))
                    {
                        if (!GBA)
                        {
                            GBA = true;
                        }
                        // On ground the ghost sits 2 units above the hit point, for example at
                        // (5,2,3) for a hit at (5,0,3).
                        ghostBlock.position = new Vector3(RH.point.x, RH.point.y + 2f, RH.point.z);
                        // Probes are tried in order 1 to 4, and the first that finds a layer-8
                        // collider within 0.5 units parents the ghost to it one local unit along
                        // +x, -x, +z or -z. This snaps the ghost beside that block; HideGhosts
                        // later undoes the parent, scale and rotation.
                        Collider[] C1 = Physics.OverlapSphere(ghostChild1.position, 0.5f, blockLayer);
                        if (C1.Length > 0)
                        {
                            ghostBlock.parent = C1[0].transform;
                            ghostBlock.localPosition = new Vector3(1, 0, 0);
                        }
                        else
                        {
                            Collider[] C2 = Physics.OverlapSphere(ghostChild2.position, 0.5f, blockLayer);
                            if (C2.Length > 0)
                            {
                                ghostBlock.parent = C2[0].transform;
                                ghostBlock.localPosition = new Vector3(-1, 0, 0);
                            }
                            else
                            {
                                Collider[] C3 = Physics.OverlapSphere(ghostChild3.position, 0.5f, blockLayer);
                                if (C3.Length > 0)
                                {
                                    ghostBlock.parent = C3[0].transform;
                                    ghostBlock.localPosition = new Vector3(0, 0, 1);
                                }
                                else
                                {
                                    Collider[] C4 = Physics.OverlapSphere(ghostChild4.position, 0.5f, blockLayer);
                                    if (C4.Length > 0)
                                    {
                                        ghostBlock.parent = C4[0].transform;
                                        ghostBlock.localPosition = new Vector3(0, 0, -1);
                                    }
                                }
                            }
                        }
                    }
                }
                if (isRagdoll)
                {
                    if (!GGA)
                    {
                        GGA = true;
                    }
                    ghostGuy.position = RH.point;
                    // The target is taken at the ghost's own height, so the guy turns to face the
                    // player only around the vertical axis.
                    ghostGuy.LookAt(new Vector3(transform.position.x, ghostGuy.position.y, transform.position.z));

                }
            }
        }
        else
        {
            if (removeMode)
            {
                // With nothing under the crosshair, the remover highlight goes back to its parking
                // spot.
                redGhost.position = bsp;
            }
        }
    }

    /// <summary>
    /// Returns each ghost that is out to its parking spot; for the block ghost it also removes any
    /// snap parent and restores scale 4 and identity rotation.
    /// </summary>
    void HideGhosts()
    {
        if (GBA)
        {
            ghostBlock.parent = null;
            ghostBlock.localScale = new Vector3(4f, 4f, 4f);
            ghostBlock.localRotation = Quaternion.identity;
            ghostBlock.position = bsp;
            GBA = false;
        }
        if (GGA)
        {
            ghostGuy.position = gsp;
            GGA = false;
        }
        if (GRA)
        {
            redGhost.position = bsp;
            GRA = false;
        }
    }

    void Jump()
    {
        // Only raises the jump request; it is never cleared here.
        if (!FPC.m_Jump)
        {
            FPC.m_Jump = true;
        }
    }

    void PlaceSelected()
    {
        // Placing needs the ghost to have been moved into view, so a parked ghost never spawns a
        // block at bsp.
        if (isABlock && GBA)
        {
            AudioSource.PlayClipAtPoint(clickSound, transform.position);
            GameObject NB = Instantiate(SelectedFab, ghostBlock.position, Quaternion.identity);
            // Parenting to BlockHolder is what lets SaveBlocks find the block; placed guys are not
            // parented and are never saved.
            NB.transform.parent = BlockHolder;
            HideGhosts();
        }
        if (isRagdoll && GGA)
        {
            AudioSource.PlayClipAtPoint(clickSound, transform.position);
            Instantiate(SelectedFab, ghostGuy.position, ghostGuy.rotation);
            HideGhosts();
        }
        if (removeMode)
        {
            Ray R = Cam.ScreenPointToRay(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
            RaycastHit RH;
            // Removal raycasts afresh on press instead of relying on where redGhost was last
            // drawn.
            Physics.Raycast(R, out RH, 100f, blockLayer);
            if (RH.collider)
            {
                if (RH.collider.CompareTag("Block") || RH.collider.CompareTag("Build"))
                {
                    AudioSource.PlayClipAtPoint(clickSound, transform.position);
                    redGhost.position = bsp;
                    Destroy(RH.collider.gameObject);
                }
                if (RH.collider.CompareTag("Guy"))
                {
                    AudioSource.PlayClipAtPoint(clickSound, transform.position);
                    // A guy is removed through its root object, taking the whole hierarchy above
                    // the hit collider with it.
                    Destroy(RH.collider.transform.root.gameObject);
                }
            }
        }
        if (launcherMode)
        {
            if (canShoot)
            {
                AudioSource.PlayClipAtPoint(launcherSound, launcherTip.position);
                Shell.isKinematic = false;
                Shell.transform.parent = null;
                // The shell leaves at 40 units per second along its own forward direction.
                Shell.velocity = Shell.transform.forward * 40f;
                canShoot = false;
            }
        }
        if (rocketMode)
        {
            if (canShoot)
            {
                AudioSource.PlayClipAtPoint(missleSound, launcherTip.position);
                // StartFly arms the rocket's 1.8 second fuse and its self-propelled flight before
                // it is detached and made dynamic.
                RCB.StartFly();
                RRB.isKinematic = false;
                myRocket.transform.parent = null;
                canShoot = false;
            }
        }
    }

    /// <summary>
    /// Called by collisionBoom after each explosion; returns whichever projectile is dynamic to its
    /// holder and re-enables shooting.
    /// </summary>
    public void FixShot()
    {
        if (!Shell.isKinematic)
        {
            Shell.isKinematic = true;
            Shell.transform.parent = launcherTip;
            Shell.transform.localRotation = Quaternion.identity;
            // Puts the shell 2 units behind the launcher tip along its local z axis.
            Shell.transform.localPosition = new Vector3(0f, 0f, -2f);
            canShoot = true;
        }
        if (!RRB.isKinematic)
        {
            RCB.Flying = false;
            // Velocities are zeroed before the body turns kinematic, and the rocket is put back
            // under the camera at (0.6, -0.2, 0).
            RRB.velocity = Vector3.zero;
            RRB.angularVelocity = Vector3.zero;
            myRocket.transform.parent = Cam.transform;
            myRocket.transform.localRotation = Quaternion.identity;
            myRocket.transform.localPosition = new Vector3(0.6f, -0.2f, 0f);
            RRB.isKinematic = true;
            canShoot = true;
        }
    }

    /// <summary>
    /// Writes each BlockHolder child as "type|x|y|z/", for example wood type 1 at (4,2,-8) as
    /// "1|4|2|-8/". Each child needs a myInfo component. When BlockHolder is empty the previous
    /// save is left unchanged.
    /// </summary>
    public void SaveBlocks()
    {
        if (BlockHolder.childCount > 0)
        {
            BlockSave = string.Empty;
            foreach (Transform B in BlockHolder)
            {
                BlockSave = BlockSave + B.GetComponent<myInfo>().blockType + "|" + B.position.x + "|" + B.position.y + "|" + B.position.z + "/";
            }
            // The count is stored separately because the string ends with '/', so Split leaves one
            // empty entry at the end.
            PlayerPrefs.SetInt("SavedBlocks", BlockHolder.childCount);
            PlayerPrefs.SetString("Blocks", BlockSave);
        }
        // Toggles the tool panel, closing it when open, and parks the ghosts.
        ToolSwitch();
        HideGhosts();
    }

    public void LoadBlocks()
    {
        foreach (Transform B in BlockHolder)
        {
            // Destroy takes effect at the end of the frame, so the old blocks still exist while
            // the loaded ones are created.
            Destroy(B.gameObject);
        }
        // Reads exactly SV entries: "1|4|2|-8/3|0|2|0/" with SV = 2 splits into two records and a
        // trailing empty string that is never read.
        int SV = PlayerPrefs.GetInt("SavedBlocks", 0);
        if (SV > 0)
        {
            string LD = PlayerPrefs.GetString("Blocks", string.Empty);
            string[] BLZ = LD.Split('/');
            for (int i = 0; i < SV; i++)
            {
                string[] INZ = BLZ[i].Split('|');
                // Types 1, 2 and 3 become wood, cement and brick at identity rotation; any other
                // type is skipped.
                if (INZ[0] == "1")
                {
                    GameObject NB1 = Instantiate(woodFab, new Vector3(float.Parse(INZ[1]), float.Parse(INZ[2]), float.Parse(INZ[3])), Quaternion.identity);
                    NB1.transform.parent = BlockHolder;
                }
                if (INZ[0] == "2")
                {
                    GameObject NB2 = Instantiate(cementFab, new Vector3(float.Parse(INZ[1]), float.Parse(INZ[2]), float.Parse(INZ[3])), Quaternion.identity);
                    NB2.transform.parent = BlockHolder;
                }
                if (INZ[0] == "3")
                {
                    GameObject NB3 = Instantiate(brickFab, new Vector3(float.Parse(INZ[1]), float.Parse(INZ[2]), float.Parse(INZ[3])), Quaternion.identity);
                    NB3.transform.parent = BlockHolder;
                }
            }
        }
        ToolSwitch();
        HideGhosts();
    }

    /// <summary>
    /// Each setter sets one tool flag, updates the icon, toggles the tool panel and parks all
    /// ghosts.
    /// </summary>
    public void SetWood()
    {
        SelectedImage.sprite = woodIcon;
        SelectedFab = woodFab;
        removeMode = false;
        launcherMode = false;
        rocketMode = false;
        isRagdoll = false;
        isABlock = true;
        ToolSwitch();
        HideGhosts();
    }
    public void SetCement()
    {
        SelectedImage.sprite = cementIcon;
        SelectedFab = cementFab;
        removeMode = false;
        launcherMode = false;
        rocketMode = false;
        isRagdoll = false;
        isABlock = true;
        ToolSwitch();
        HideGhosts();
    }
    public void SetBrick()
    {
        SelectedImage.sprite = brickIcon;
        SelectedFab = brickFab;
        removeMode = false;
        launcherMode = false;
        rocketMode = false;
        isRagdoll = false;
        isABlock = true;
        ToolSwitch();
        HideGhosts();
    }
    public void SetGuy()
    {
        SelectedImage.sprite = guyIcon;
        // guyFab is used both for placement and as the prefab reference while the ragdoll tool is
        // active.
        SelectedFab = guyFab;
        isABlock = false;
        launcherMode = false;
        removeMode = false;
        isRagdoll = true;
        rocketMode = false;
        ToolSwitch();
        HideGhosts();
    }

    public void SetRemover()
    {
        // SelectedFab is left as it was, since remove mode spawns nothing.
        SelectedImage.sprite = removeIcon;
        isABlock = false;
        isRagdoll = false;
        launcherMode = false;
        rocketMode = false;
        removeMode = true;
        ToolSwitch();
        HideGhosts();
    }

    public void SetLauncher()
    {
        SelectedImage.sprite = launcherIcon;
        isABlock = false;
        isRagdoll = false;
        // The flag is set before ToolSwitch, so closing the panel shows the launcher mesh.
        launcherMode = true;
        removeMode = false;
        rocketMode = false;
        ToolSwitch();
        HideGhosts();
    }

    public void SetRocket()
    {
        SelectedImage.sprite = rocketIcon;
        isABlock = false;
        isRagdoll = false;
        launcherMode = false;
        removeMode = false;
        rocketMode = true;
        ToolSwitch();
        HideGhosts();
    }


    /// <summary>
    /// Toggles the menu after closing the tool panel. Each panel closes the other before opening,
    /// so at most one is ever open, and the two switches call each other at most once.
    /// </summary>
    public void MenuSwitch()
    {

        if (ToolsOpen)
        {
            ToolSwitch();
        }
        if (!MenuOpen)
        {
            AudioSource.PlayClipAtPoint(clickSound, transform.position);
            MenuObs.SetActive(true);
            // The games button appears only when an interstitial has been cached.
            gamesButton.SetActive(ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default));
            MenuOpen = true;
        }
        else
        {
            AudioSource.PlayClipAtPoint(clickSound, transform.position);
            MenuObs.SetActive(false);
            MenuOpen = false;
        }
        HideGhosts();
    }

    /// <summary>
    /// Hides the launcher mesh while the panel is open and shows it again on close if the launcher
    /// is the active tool.
    /// </summary>
    public void ToolSwitch()
    {
        if (MenuOpen)
        {
            MenuSwitch();
        }
        if (!ToolsOpen)
        {
            if (launcherMode)
            {
                launcherMesh.SetActive(false);
            }
            AudioSource.PlayClipAtPoint(clickSound, transform.position);
            ToolSelector.SetActive(true);
            ToolsOpen = true;
        }
        else
        {
            AudioSource.PlayClipAtPoint(clickSound, transform.position);
            ToolSelector.SetActive(false);
            ToolsOpen = false;
            if (launcherMode)
            {
                launcherMesh.SetActive(true);
            }
        }
        HideGhosts();
    }

    public void GrassSwitch()
    {
        if (grassToggle.isOn)
        {
            AudioSource.PlayClipAtPoint(clickSound, transform.position);
            // On means detail density 0.5; the choice is saved under "Grass", which Start reads.
            Terrain.activeTerrain.detailObjectDensity = 0.5f;
            PlayerPrefs.SetInt("Grass", 1);
        }
        else
        {
            AudioSource.PlayClipAtPoint(clickSound, transform.position);
            Terrain.activeTerrain.detailObjectDensity = 0f;
            PlayerPrefs.SetInt("Grass", 0);
        }
    }

    /// <summary>
    /// Invoked from Start 0.1 seconds after load.
    /// </summary>
    void MenuOff()
    {
        MenuObs.SetActive(false);
        Destroy(Cover);
    }

    public void RemoveBuilding()
    {
        Destroy(Building);
        Destroy(BuildingButton);
    }

    public void ResetLvl()
    {
        // Reloads the scene at build index 0, dropping all unsaved blocks.
        SceneManager.LoadScene(0);
    }

    public void BridalorGames()
    {
        // Opens one of two store pages depending on AMAZON.
        if (!AMAZON)
        {
            Application.OpenURL("https://games.example/store/google");
        }
        else
        {
            Application.OpenURL("https://games.example/store/amazon");
        }
    }

    public void RandomGame()
    {
        // Shows the interstitial cached in Start.
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
    }
}

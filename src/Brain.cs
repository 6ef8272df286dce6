/// <summary>
/// Runs the settings menu, the NPC reward dialogs and the saved player customisation for the scene.
/// Awake puts every rigidbody to sleep and moves two objects to one of four spawn points. Start
/// scales a font, schedules Cycle every 0.06 s to drive the day/night light and turn the facing
/// objects, and calls load to reapply saved choices from PlayerPrefs. OnGUI draws either the
/// options overlay or, while playerScript.npc is set, a dialog whose Win button starts
/// loadAdReward; that coroutine polls AdvertManager.rewardStatus and hands off to setReward,
/// setName or modsOn. Settings and rewards live in the static staticV fields, and save writes them
/// all back whenever a choice changes.
/// </summary>
[System.Serializable]
public class Brain : UnityEngine.MonoBehaviour
{
    public UnityEngine.GUISkin skin;
    public PlayerScript playerScript;
    public UnityEngine.GameObject playerMesh;
    public UnityEngine.GameObject maneMesh;
    public AdvertManager advertManager;
    /// <summary>
    /// Used by position: [0] carries the Light that Cycle, Shadows and the mods drive. spawn moves
    /// [1] and [2]. [3] is the target that LookAt turns objects toward.
    /// </summary>
    public UnityEngine.GameObject[] gameObjects;
    public UnityEngine.GameObject[] lookArray;
    /// <summary>
    /// Indexed directly by staticV.skin, as manes is by staticV.mane. Both are 1 to 6 once set, so
    /// index 0 is never used.
    /// </summary>
    public UnityEngine.Material[] skins;
    public UnityEngine.Material[] manes;
    /// <summary>
    /// Indexed by staticV.extra. A value of 0 means no extra, so entry 0 is never shown.
    /// </summary>
    public UnityEngine.GameObject[] extras;
    /// <summary>
    /// These colliders are active only while mod 6 is in force. The horses in npcs are
    /// non-kinematic only then too.
    /// </summary>
    public UnityEngine.GameObject[] npcColliders;
    public UnityEngine.GameObject[] npcs;
    /// <summary>
    /// True while Daisy's name editor replaces the greeting and its two buttons in the dialog.
    /// </summary>
    public bool showInput;
    public UnityEngine.TextMesh textMesh;
    /// <summary>
    /// Keeps loadAdReward polling while true. Clearing it from the dialog's back-out handler ends
    /// that loop at its next check.
    /// </summary>
    public bool checkingReward = false;
    /// <summary>
    /// A roll shared by setReward and modsOn. It holds 1 to 6 once a roll is accepted.
    /// </summary>
    private int randR;
    /// <summary>
    /// Degrees per Cycle tick that the light turns while shadows are on, times multiplyerDN. At
    /// multiplier 1 that is 0.1 every 0.06 s, about 1.7 degrees a second.
    /// </summary>
    private float rotateSpeed = 0.1F;
    /// <summary>
    /// Light intensity while the day/night ramp runs. It starts mid-way at 0.3 and stays between 0
    /// and 0.7.
    /// </summary>
    private float dayNight = 0.3F;
    /// <summary>
    /// Rise per tick while the day brightens. Climbing from 0 to the 0.7 cap takes 1400 ticks,
    /// about 84 s at multiplier 1.
    /// </summary>
    private float dayNightD = 0.0005F;
    /// <summary>
    /// Fall per tick, twice the rise. Going from 0.7 down past 0.01 takes 690 ticks, about 41 s.
    /// </summary>
    private float dayNightN = 0.001F;
    private bool forwardDay = true;
    private UnityEngine.Rigidbody[] rigidbodies;
    /// <summary>
    /// Debounce flag. Wait clears it for 0.1 s after each handled press, and every button handler
    /// checks it first.
    /// </summary>
    private bool waited = true;
    /// <summary>
    /// Local copy of the shadow setting, 1 for on and 0 for off. Shadows keeps it in step with
    /// staticV.shadows.
    /// </summary>
    private int shadows;
    private bool showOptions = false;
    /// <summary>
    /// Scale from the 480 by 320 layout the GUI is drawn in; a 960 by 640 screen gives 2 on both
    /// axes. Both scales are computed once when the component is created, so later resolution
    /// changes are not picked up.
    /// </summary>
    private float widthScale = UnityEngine.Screen.width / 480F;
    private float heightScale = UnityEngine.Screen.height / 320F;
    /// <summary>
    /// Labels shown in the options overlay. They start as Off; load sets only the X and Y labels to
    /// match saved state.
    /// </summary>
    private string shadowText = "Off";
    private string xText = "Off";
    private string yText = "Off";
    private string npcText = string.Empty;
    /// <summary>
    /// Appended to the greeting of every NPC except Daisy, whose greeting asks for a video instead.
    /// </summary>
    private string rewardText = "\nClick win and you will be given one as a random reward, you may do this as many times as you like!";
    /// <summary>
    /// Speeds both the light's rotation and the day/night ramp. It is 10 under mod 3 and 1
    /// otherwise.
    /// </summary>
    private int multiplyerDN = 1;
    /// <summary>
    /// Backing text of the name field. load seeds it from staticV.name, and checkWords filters it
    /// on every GUI pass while the editor is open.
    /// </summary>
    private string inputField = string.Empty;
    /// <summary>
    /// The text that checkWords puts in place of each listed word.
    /// </summary>
    private string checkWith = "Neighh";
    /// <summary>
    /// While this component is enabled, OnGUI draws nothing at all.
    /// </summary>
    public ParentalLockSte parentalLockSte;
    public virtual void Awake()
    {
        // Every rigidbody in the scene is put to sleep, so physics objects stay still until
        // something disturbs them.
        rigidbodies = (UnityEngine.Rigidbody[])UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.Rigidbody));
        foreach (UnityEngine.Rigidbody body in rigidbodies)
        {
            body.Sleep();
        }
        spawn();
    }
    
    public virtual void spawn()
    {
        // The integer Random.Range excludes its upper bound, so ran is 1 to 4 and exactly one of
        // the four branches always runs.
        int ran = UnityEngine.Random.Range(1, 5);
        if (ran == 1)
        {
            // gameObjects[1] and [2] always move to the same spot.
            gameObjects[1].transform.position = new UnityEngine.Vector3(132, -0.4F, 132);
            gameObjects[2].transform.position = new UnityEngine.Vector3(132, -0.4F, 132);
        }
        else
        {
            if (ran == 2)
            {
                gameObjects[1].transform.position = new UnityEngine.Vector3(-92, 9.5F, 40);
                gameObjects[2].transform.position = new UnityEngine.Vector3(-92, 9.5F, 40);
            }
            else
            {
                if (ran == 3)
                {
                    gameObjects[1].transform.position = new UnityEngine.Vector3(-92, -0.5F, - 191);
                    gameObjects[2].transform.position = new UnityEngine.Vector3(-92, -0.5F, - 191);
                }
                else
                {
                    if (ran == 4)
                    {
                        gameObjects[1].transform.position = new UnityEngine.Vector3(146, -0.4F, - 141);
                        gameObjects[2].transform.position = new UnityEngine.Vector3(146, -0.4F, - 141);
                    }
                }
            }
        }
    }
    
    public virtual void Start()
    {
        // The font of custom style 8 grows with screen height. For example, a 640-pixel-tall
        // screen gives heightScale 2 and a font size of 40.
        skin.customStyles[8].fontSize = (int)(20 * heightScale);
        // Cycle runs every 0.06 s from 0.06 s onward, independent of frame rate.
        InvokeRepeating("Cycle", 0.06F, 0.06F);
        // Saved settings and rewards are applied here, after Awake has already placed the spawn
        // objects.
        load();
    }
    
    /// <summary>
    /// Sets waited to false right away, because a coroutine runs up to its first yield inside
    /// StartCoroutine. OnGUI can run several times per frame and GetKeyDown stays true for that
    /// whole frame. Without this block, one joystick press could fire handlers again in the same
    /// frame, for example closing the options with button 7 and then reopening them on the next
    /// pass.
    /// </summary>
    public virtual System.Collections.IEnumerator Wait()
    {
        waited = false;
        yield return new UnityEngine.WaitForSeconds(0.1F);
        waited = true;
    }
    
    /// <summary>
    /// Any status other than 1 turns shadows off. The value is mirrored into staticV.shadows so the
    /// next save persists it, and Cycle turns the light only while it is 1.
    /// </summary>
    public virtual void Shadows(int status)
    {
        shadows = status;
        if (shadows == 1)
        {
            gameObjects[0].light.shadows = UnityEngine.LightShadows.Hard;
        }
        else
        {
            gameObjects[0].light.shadows = UnityEngine.LightShadows.None;
        }
        staticV.shadows = shadows;
    }
    
    public virtual void Cycle()
    {
        // The light only rotates while shadows are on.
        if (shadows == 1)
        {
            gameObjects[0].transform.RotateAround(gameObjects[0].transform.position, transform.up, rotateSpeed * multiplyerDN);
        }
        // Mods 1 and 2 fix the light at 0 or 0.7 in modsOn and load, so the ramp is skipped and
        // that intensity stays.
        if (staticV.mod != 1 && staticV.mod != 2)
        {
            // While rising, dayNight climbs by 0.0005 times the multiplier. Under mod 3 that is
            // 0.005 per tick, so going from 0 to 0.7 takes 140 ticks, about 8.4 s. On passing 0.7
            // the value is clamped there and the direction flips.
            if (forwardDay)
            {
                dayNight += dayNightD * multiplyerDN;
                if (dayNight > 0.7F)
                {
                    forwardDay = false;
                    dayNight = 0.7F;
                }
            }
            else
            {
                dayNight -= dayNightN * multiplyerDN;
                // The fall ends just under 0.01, then the value snaps to 0 before rising again, so
                // full darkness lasts one tick.
                if (dayNight < 0.01F)
                {
                    forwardDay = true;
                    dayNight = 0;
                }
            }
            gameObjects[0].light.intensity = dayNight;
        }
        // The facing objects are re-aimed on every tick, after the light update.
        LookAt();
    }
    
    /// <summary>
    /// Turns every assigned lookArray object to face gameObjects[3]. Unity's bool conversion skips
    /// entries that are unassigned or destroyed. lookArray[5] is the floating-name object that
    /// setName, Remove and load show or hide.
    /// </summary>
    public virtual void LookAt()
    {
        foreach (UnityEngine.GameObject look in lookArray)
        {
            if (look)
            {
                look.transform.LookAt(gameObjects[3].transform);
            }
        }
    }
    
    public virtual void OnGUI()
    {
        UnityEngine.GUI.skin = skin;
        if (!parentalLockSte.enabled)
        {
            // With no NPC conversation open, either the full options overlay or the small settings
            // button is drawn.
            if (playerScript.npc == string.Empty)
            {
                if (showOptions)
                {
                    //Blank out the screen + colour correct
                    UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, 480 * widthScale, 320 * heightScale), string.Empty, "blackout7");
                    // heightScale sets both axes of these controls so the square buttons keep
                    // their shape, and controls on the right are offset from Screen.width. Each
                    // entry draws an icon box and a label, then an invisible blank6 button over
                    // them that also answers to one joystick button.
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - (60 * heightScale), 0, 60 * heightScale, 60 * heightScale), string.Empty, "settingsX1") || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.JoystickButton7) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.JoystickButton1))
                    {
                        if (waited)
                        {
                            GetComponent<UnityEngine.AudioSource>().Play();
                            // Closing the options gives control back to the player and saves any
                            // toggles changed while the overlay was open.
                            showOptions = false;
                            playerScript.canControl = true;
                            save();
                            StartCoroutine(Wait());
                        }
                    }
                    UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, 60 * heightScale, 60 * heightScale), string.Empty, "quit2");
                    UnityEngine.GUI.Label(new UnityEngine.Rect(60 * heightScale, 0, 100 * heightScale, 60 * heightScale), "Quit", "textwhite8");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, 0, 160 * heightScale, 60 * heightScale), string.Empty, "blank6") || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.JoystickButton6))
                    {
                        if (waited)
                        {
                            GetComponent<UnityEngine.AudioSource>().Play();
                            // Everything is saved before the Menu level loads, so toggles changed
                            // in this overlay are written first.
                            save();
                            UnityEngine.Application.LoadLevel("Menu");
                            StartCoroutine(Wait());
                        }
                    }
                    UnityEngine.GUI.Box(new UnityEngine.Rect(0, 90 * heightScale, 60 * heightScale, 60 * heightScale), string.Empty, "shadows4");
                    UnityEngine.GUI.Label(new UnityEngine.Rect(60 * heightScale, 90 * heightScale, 100 * heightScale, 60 * heightScale), "Shadows:\n" + shadowText, "textwhite8");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, 90 * heightScale, 160 * heightScale, 60 * heightScale), string.Empty, "blank6") || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.JoystickButton2))
                    {
                        if (waited)
                        {
                            GetComponent<UnityEngine.AudioSource>().Play();
                            // Flips between 0 and 1 and updates the label alongside, so the label
                            // matches the new state.
                            if (shadows == 0)
                            {
                                shadowText = "On";
                                Shadows(1);
                            }
                            else
                            {
                                shadowText = "Off";
                                Shadows(0);
                            }
                            StartCoroutine(Wait());
                        }
                    }
                    UnityEngine.GUI.Box(new UnityEngine.Rect(0, 180 * heightScale, 60 * heightScale, 60 * heightScale), string.Empty, "website5");
                    UnityEngine.GUI.Label(new UnityEngine.Rect(60 * heightScale, 180 * heightScale, 100 * heightScale, 60 * heightScale), "Website", "textwhite8");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, 180 * heightScale, 160 * heightScale, 60 * heightScale), string.Empty, "blank6") || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.JoystickButton0))
                    {
                        if (waited)
                        {
                            GetComponent<UnityEngine.AudioSource>().Play();
                            // Opens an external web page in the platform's browser.
                            UnityEngine.Application.OpenURL("http://studio.example/portfolio.php");
                            StartCoroutine(Wait());
                        }
                    }
                    UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width - (60 * heightScale), 90 * heightScale, 60 * heightScale, 60 * heightScale), string.Empty, "restart9");
                    UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width - (160 * heightScale), 90 * heightScale, 100 * heightScale, 60 * heightScale), "Restart", "textwhite8");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - (160 * heightScale), 90 * heightScale, 160 * heightScale, 60 * heightScale), string.Empty, "blank6") || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.JoystickButton3))
                    {
                        if (waited)
                        {
                            GetComponent<UnityEngine.AudioSource>().Play();
                            save();
                            // Saves, then reloads the current level by its index.
                            UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel);
                            StartCoroutine(Wait());
                        }
                    }
                    UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width - (170 * heightScale), 170 * heightScale, 170 * heightScale, 30 * heightScale), "Invert Rotations", "textwhite8");
                    UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width - (80 * heightScale), 200 * heightScale, 80 * heightScale, 40 * heightScale), string.Empty, "buttonRounded10");
                    UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width - (80 * heightScale), 200 * heightScale, 80 * heightScale, 40 * heightScale), "Y: " + yText, "textwhite8");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - (80 * heightScale), 180 * heightScale, 80 * heightScale, 60 * heightScale), string.Empty, "blank6") || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.JoystickButton9))
                    {
                        if (waited)
                        {
                            GetComponent<UnityEngine.AudioSource>().Play();
                            // Only the static flag and its label change here. save persists them
                            // when the overlay closes.
                            if (staticV.inverty == 0)
                            {
                                yText = "On";
                                staticV.inverty = 1;
                            }
                            else
                            {
                                yText = "Off";
                                staticV.inverty = 0;
                            }
                            StartCoroutine(Wait());
                        }
                    }
                    UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width - (170 * heightScale), 200 * heightScale, 80 * heightScale, 40 * heightScale), string.Empty, "buttonRounded10");
                    UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width - (170 * heightScale), 200 * heightScale, 80 * heightScale, 40 * heightScale), "X: " + xText, "textwhite8");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - (170 * heightScale), 180 * heightScale, 80 * heightScale, 60 * heightScale), string.Empty, "blank6") || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.JoystickButton11))
                    {
                        if (waited)
                        {
                            GetComponent<UnityEngine.AudioSource>().Play();
                            if (staticV.invertx == 0)
                            {
                                xText = "On";
                                staticV.invertx = 1;
                            }
                            else
                            {
                                xText = "Off";
                                staticV.invertx = 0;
                            }
                            StartCoroutine(Wait());
                        }
                    }
                }
                else
                {
                    // Opening the menu blocks player control and mutes the audio on
                    // playerScript.gameObjects[6] and [7].
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - (40 * heightScale), 0, 40 * heightScale, 40 * heightScale), string.Empty, "settingsO0") || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.JoystickButton7))
                    {
                        if (waited)
                        {
                            GetComponent<UnityEngine.AudioSource>().Play();
                            showOptions = true;
                            playerScript.canControl = false;
                            playerScript.gameObjects[6].audio.volume = 0;
                            playerScript.gameObjects[7].audio.volume = 0;
                            // shadowText is refreshed from the real state, because load calls
                            // Shadows without setting the label.
                            if (shadows == 0)
                            {
                                shadowText = "Off";
                            }
                            else
                            {
                                shadowText = "On";
                            }
                            save();
                            StartCoroutine(Wait());
                        }
                    }
                }
            }
            // An open NPC conversation forces the options overlay shut and blacks out the screen
            // for the dialog.
            if (playerScript.npc != string.Empty)
            {
                showOptions = false;
                UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, 480 * widthScale, 320 * heightScale), string.Empty, "blackout7");
                // While Daisy's name editor is open, the greeting and its two buttons are hidden.
                if (!showInput)
                {
                    UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - (180 * heightScale), 15 * heightScale, 360 * heightScale, 130 * heightScale), npcText, "textwhite8");
                    UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - (170 * heightScale), 160 * heightScale, 160 * heightScale, 80 * heightScale), string.Empty, "buttonRounded10");
                    UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - (170 * heightScale), 160 * heightScale, 160 * heightScale, 80 * heightScale), "Maybe later..", "textwhite8");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - (170 * heightScale), 160 * heightScale, 160 * heightScale, 80 * heightScale), string.Empty, "blank6") || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.JoystickButton1))
                    {
                        if (waited)
                        {
                            GetComponent<UnityEngine.AudioSource>().Play();
                            // Backing out clears the conversation and sets checkingReward to
                            // false. That stops a running loadAdReward loop at its next check, so
                            // a later ad result is not applied.
                            playerScript.npc = string.Empty;
                            playerScript.tempObject = null;
                            showInput = false;
                            checkingReward = false;
                            save();
                            StartCoroutine(Wait());
                        }
                    }
                    UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width / 2 + (10 * heightScale), 160 * heightScale, 160 * heightScale, 80 * heightScale), string.Empty, "buttonRounded10");
                    UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 + (10 * heightScale), 160 * heightScale, 160 * heightScale, 80 * heightScale), "Win !", "textwhite8");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 + (10 * heightScale), 160 * heightScale, 160 * heightScale, 80 * heightScale), string.Empty, "blank6") || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.JoystickButton0))
                    {
                        if (waited)
                        {
                            // Hides the object that setReward, setName and modsOn show for 3 s, in
                            // case an earlier display is still up, then starts the ad flow.
                            playerScript.gameObjects[19].SetActive(false);
                            GetComponent<UnityEngine.AudioSource>().Play();
                            StartCoroutine(loadAdReward());
                            StartCoroutine(Wait());
                        }
                    }
                }
                // Remove is offered only when there is something to remove: Mac with an extra,
                // Bonnie with a mod, or Daisy while the name editor is open.
                if ((staticV.extra > 0 && playerScript.npc == "mac") || (staticV.mod > 0 && playerScript.npc == "bonnie") || (showInput && playerScript.npc == "daisy"))
                {
                    UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - (50 * heightScale), 240 * heightScale, 100 * heightScale, 50 * heightScale), string.Empty, "buttonRounded10");
                    UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - (50 * heightScale), 240 * heightScale, 100 * heightScale, 50 * heightScale), "Remove", "textwhite8");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - (50 * heightScale), 240 * heightScale, 100 * heightScale, 50 * heightScale), string.Empty, "blank6") || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.JoystickButton2))
                    {
                        if (waited)
                        {
                            GetComponent<UnityEngine.AudioSource>().Play();
                            Remove();
                            save();
                            StartCoroutine(Wait());
                        }
                    }
                }
                if (showInput && playerScript.npc == "daisy")
                {
                    UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - (180 * heightScale), 15 * heightScale, 360 * heightScale, 55 * heightScale), "Choose or change your horses floating name in the box below.", "textwhite8");
                    UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - (90 * heightScale), 70 * heightScale, 180 * heightScale, 90 * heightScale), string.Empty, "buttonRounded10");
                    UnityEngine.GUI.SetNextControlName("MyTextField");
                    // Typing is capped at 15 characters. On each GUI pass the text is filtered by
                    // checkWords and copied to staticV.name and the floating TextMesh, so the name
                    // updates live as it is typed.
                    inputField = UnityEngine.GUI.TextField(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - (90 * heightScale), 70 * heightScale, 180 * heightScale, 90 * heightScale), inputField, 15, "textwhite8");
                    checkWords();
                    staticV.name = inputField;
                    textMesh.text = staticV.name;
                    UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - (50 * heightScale), 175 * heightScale, 100 * heightScale, 50 * heightScale), string.Empty, "buttonRounded10");
                    UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - (50 * heightScale), 175 * heightScale, 100 * heightScale, 50 * heightScale), "Close", "textwhite8");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - (50 * heightScale), 175 * heightScale, 100 * heightScale, 50 * heightScale), string.Empty, "blank6") || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.JoystickButton1))
                    {
                        if (waited)
                        {
                            GetComponent<UnityEngine.AudioSource>().Play();
                            // Closing the editor ends the conversation and saves the edited name.
                            playerScript.npc = string.Empty;
                            playerScript.tempObject = null;
                            showInput = false;
                            save();
                            StartCoroutine(Wait());
                        }
                    }
                    // Focus is forced back to the field on every pass, so keystrokes go to it
                    // without a click.
                    UnityEngine.GUI.FocusControl("MyTextField");
                }
            }
        }
    }
    
    /// <summary>
    /// Acts only for Mac, Bonnie or Daisy; any other npc value changes nothing. Each branch also
    /// sets npcText to a confirmation, which modsOn overwrites when it calls this to clear an old
    /// mod.
    /// </summary>
    public virtual void Remove()
    {
        if (playerScript.npc == "mac")
        {
            npcText = "Removed all your horses extras, Eeyup.";
            staticV.extra = 0;
            foreach (UnityEngine.GameObject extra in extras)
            {
                if (extra)
                {
                    extra.SetActive(false);
                }
            }
        }
        else
        {
            // Every mod effect is undone together, whichever mod was active. Mod 0 lets Cycle
            // drive the light again, and the other steps restore multiplier 1, gravity of -9.81,
            // push 1, kinematic NPC horses and inactive NPC colliders.
            if (playerScript.npc == "bonnie")
            {
                npcText = "Removed all the mods. Neighhh!";
                staticV.mod = 0;
                multiplyerDN = 1;
                UnityEngine.Physics.gravity = new UnityEngine.Vector3(0, -9.81F, 0);
                playerScript.multiplyerPush = 1;
                foreach (UnityEngine.GameObject horse in npcs)
                {
                    if (horse)
                    {
                        horse.rigidbody.isKinematic = true;
                    }
                }
                foreach (UnityEngine.GameObject npcCollider in npcColliders)
                {
                    if (npcCollider)
                    {
                        npcCollider.SetActive(false);
                    }
                }
            }
            else
            {
                // Unlike the other two branches, this one also closes the conversation and the
                // name editor.
                if (playerScript.npc == "daisy")
                {
                    npcText = "Removed your horses floating name. Neighhh!";
                    staticV.showName = 0;
                    staticV.name = "My Horse";
                    inputField = staticV.name;
                    textMesh.text = staticV.name;
                    playerScript.npc = string.Empty;
                    playerScript.tempObject = null;
                    showInput = false;
                    lookArray[5].SetActive(false);
                }
            }
        }
    }
    
    /// <summary>
    /// Picks the greeting from playerScript.npc. An unrecognised name leaves npcText as it was.
    /// </summary>
    public virtual void setNPCText()
    {
        if (playerScript.npc == "chestnut")
        {
            npcText = "Hi there, my name is Chestnut." + "\nI can change your horse colours!" + rewardText;
        }
        else
        {
            if (playerScript.npc == "charlie")
            {
                npcText = "Hello, i am Charlie." + "\nI can change your horses mane colour!" + rewardText;
            }
            else
            {
                if (playerScript.npc == "mac")
                {
                    npcText = "I am Mac, Eeyup. Here you get awesome extras for your horse... Eeyup!" + rewardText;
                }
                else
                {
                    if (playerScript.npc == "bonnie")
                    {
                        npcText = "Bonnie here, win wacky mods to spice up the game!" + rewardText;
                    }
                    else
                    {
                        if (playerScript.npc == "daisy")
                        {
                            npcText = "Moo says Daisy, here you can get or change your horses floating name." + "\nJust watch a short video and you will then be able to add, edit or remove the floating name for your horse!";
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Requests a rewarded ad if an AdvertManager is assigned, then polls the static
    /// AdvertManager.rewardStatus every 0.1 s. Status 1 hands off to modsOn for Bonnie, setName for
    /// Daisy and setReward for anyone else. Statuses 2 and 3 replace the dialog text with a skipped
    /// or failed message, and any other value keeps waiting. The loop ends on any of these
    /// outcomes, or when checkingReward is cleared elsewhere.
    /// </summary>
    public virtual System.Collections.IEnumerator loadAdReward()
    {
        if (advertManager)
        {
            advertManager.createReward();
        }
        checkingReward = true;
        while (checkingReward)
        {
            if (AdvertManager.rewardStatus == 1)
            {
                checkingReward = false;
                if (playerScript.npc == "bonnie")
                {
                    StartCoroutine(modsOn());
                }
                else
                {
                    if (playerScript.npc == "daisy")
                    {
                        StartCoroutine(setName());
                    }
                    else
                    {
                        StartCoroutine(setReward());
                    }
                }
            }
            else
            {
                if (AdvertManager.rewardStatus == 2)
                {
                    checkingReward = false;
                    npcText = "Neighh You seemed to have skipped the video before it reached the end." + "\n\nRandom rewards are only given to those that watch the whole clip!";
                }
                else
                {
                    if (AdvertManager.rewardStatus == 3)
                    {
                        checkingReward = false;
                        npcText = "Neigghh something went wrong." + "\nHows your internet connection?" + "\n\nYou should see a short video pop up, try again!";
                    }
                }
            }
            // The wait sits at the end of the loop, so the first status check happens at once and
            // later checks follow 0.1 s apart.
            yield return new UnityEngine.WaitForSeconds(0.1F);
        }
    }
    
    /// <summary>
    /// Handles Chestnut, Charlie and Mac. For any other NPC it only saves, shows the reward object
    /// and closes the conversation.
    /// </summary>
    public virtual System.Collections.IEnumerator setReward()
    {
        if (playerScript.npc == "chestnut")
        {
            // Range(1, 7) yields 1 to 6. A roll equal to the current value is redrawn one frame
            // later, so a win always changes something; for example, a current skin of 3 that
            // rolls 3 tries again next frame.
            randR = UnityEngine.Random.Range(1, 7);
            while (randR == staticV.skin)
            {
                randR = UnityEngine.Random.Range(1, 7);
                yield return null;
            }
            staticV.skin = randR;
            // The skin index goes straight into skins, so that array needs at least seven entries.
            playerMesh.renderer.material = skins[staticV.skin];
        }
        else
        {
            if (playerScript.npc == "charlie")
            {
                randR = UnityEngine.Random.Range(1, 7);
                while (randR == staticV.mane)
                {
                    randR = UnityEngine.Random.Range(1, 7);
                    yield return null;
                }
                staticV.mane = randR;
                maneMesh.renderer.material = manes[staticV.mane];
            }
            else
            {
                if (playerScript.npc == "mac")
                {
                    randR = UnityEngine.Random.Range(1, 7);
                    while (randR == staticV.extra)
                    {
                        randR = UnityEngine.Random.Range(1, 7);
                        yield return null;
                    }
                    staticV.extra = randR;
                    // All extras are hidden first so that only the newly won one shows; extras
                    // needs at least seven entries for index 6.
                    foreach (UnityEngine.GameObject extra in extras)
                    {
                        if (extra)
                        {
                            extra.SetActive(false);
                        }
                    }
                    extras[staticV.extra].SetActive(true);
                }
            }
        }
        // After saving, the reward object shows for 3 s, and clearing npc closes the conversation.
        save();
        playerScript.gameObjects[19].SetActive(true);
        playerScript.npc = string.Empty;
        playerScript.tempObject = null;
        yield return new UnityEngine.WaitForSeconds(3F);
        playerScript.gameObjects[19].SetActive(false);
    }
    
    /// <summary>
    /// Unlocks the name editor. Setting showInput switches the dialog to the text field, the
    /// floating name becomes visible, and the conversation stays open for editing.
    /// </summary>
    public virtual System.Collections.IEnumerator setName()
    {
        showInput = true;
        staticV.showName = 1;
        lookArray[5].SetActive(true);
        save();
        playerScript.gameObjects[19].SetActive(true);
        yield return new UnityEngine.WaitForSeconds(3F);
        playerScript.gameObjects[19].SetActive(false);
    }
    
    /// <summary>
    /// npc is not cleared here, so the dialog stays up and shows the win message.
    /// </summary>
    public virtual System.Collections.IEnumerator modsOn()
    {
        if (playerScript.npc == "bonnie")
        {
            randR = UnityEngine.Random.Range(1, 7);
            // Rerolls until the mod differs from the current one, waiting a frame between tries.
            while (randR == staticV.mod)
            {
                randR = UnityEngine.Random.Range(1, 7);
                yield return null;
            }
            // Remove runs its Bonnie branch first, so the previous mod's effects are undone before
            // the new one applies. Its confirmation text is then replaced below.
            Remove();
            staticV.mod = randR;
            // Each mod number matches a branch in load, which reapplies the same effect on every
            // level load.
            if (staticV.mod == 1)
            {
                gameObjects[0].light.intensity = 0;
                npcText = "Congratulations, you have won the mod" + "\nAlways Night.";
            }
            else
            {
                if (staticV.mod == 2)
                {
                    // The 0.7 used by mod 2 is the day/night ramp's upper limit.
                    gameObjects[0].light.intensity = 0.7F;
                    npcText = "Congratulations, you have won the mod" + "\nMega Sunny.";
                }
                else
                {
                    if (staticV.mod == 3)
                    {
                        // A multiplier of 10 makes the rise from 0 to 0.7 take about 8.4 s instead
                        // of 84 s, and speeds the light rotation by the same factor.
                        multiplyerDN = 10;
                        npcText = "Congratulations, you have won the mod" + "\nShort Days.";
                    }
                    else
                    {
                        if (staticV.mod == 4)
                        {
                            // This is about 46 percent of the standard 9.81.
                            UnityEngine.Physics.gravity = new UnityEngine.Vector3(0, -4.5F, 0);
                            npcText = "Congratulations, you have won the mod" + "\nLow Gravity.";
                        }
                        else
                        {
                            if (staticV.mod == 5)
                            {
                                playerScript.multiplyerPush = 3;
                                npcText = "Congratulations, you have won the mod" + "\nMega Push Power.";
                            }
                            else
                            {
                                if (staticV.mod == 6)
                                {
                                    // Non-kinematic horses respond to forces, and their extra
                                    // colliders are switched on with them.
                                    foreach (UnityEngine.GameObject horse in npcs)
                                    {
                                        if (horse)
                                        {
                                            horse.rigidbody.isKinematic = false;
                                        }
                                    }
                                    foreach (UnityEngine.GameObject npcCollider in npcColliders)
                                    {
                                        if (npcCollider)
                                        {
                                            npcCollider.SetActive(true);
                                        }
                                    }
                                    npcText = "Congratulations, you have won the mod" + "\nPushable Horses.";
                                }
                            }
                        }
                    }
                }
            }
        }
        save();
        playerScript.gameObjects[19].SetActive(true);
        yield return new UnityEngine.WaitForSeconds(3F);
        playerScript.gameObjects[19].SetActive(false);
    }
    
    /// <summary>
    /// Filters inputField in place. ASCII capitals are lowered one letter at a time, newlines are
    /// stripped, and then each listed word is replaced with checkWith. Lowering first lets
    /// capitalised spellings match the lower-case list. For example, MyGmail becomes mygmail and
    /// then myNeighh; on the next GUI pass the capital N of the replacement is lowered too, giving
    /// myneighh.
    /// </summary>
    public virtual void checkWords()
    {
        inputField = inputField.Replace("A", "a");
        inputField = inputField.Replace("B", "b");
        inputField = inputField.Replace("C", "c");
        inputField = inputField.Replace("D", "d");
        inputField = inputField.Replace("E", "e");
        inputField = inputField.Replace("F", "f");
        inputField = inputField.Replace("G", "g");
        inputField = inputField.Replace("H", "h");
        inputField = inputField.Replace("I", "i");
        inputField = inputField.Replace("J", "j");
        inputField = inputField.Replace("K", "k");
        inputField = inputField.Replace("L", "l");
        inputField = inputField.Replace("M", "m");
        inputField = inputField.Replace("N", "n");
        inputField = inputField.Replace("O", "o");
        inputField = inputField.Replace("P", "p");
        inputField = inputField.Replace("Q", "q");
        inputField = inputField.Replace("R", "r");
        inputField = inputField.Replace("S", "s");
        inputField = inputField.Replace("T", "t");
        inputField = inputField.Replace("U", "u");
        inputField = inputField.Replace("V", "v");
        inputField = inputField.Replace("W", "w");
        inputField = inputField.Replace("X", "x");
        inputField = inputField.Replace("Y", "y");
        inputField = inputField.Replace("Z", "z");
        // Newlines are removed so the floating name stays on one line.
        inputField = inputField.Replace("\n", string.Empty);
        // Matches are plain substrings, so a name containing a listed word anywhere inside it is
        // altered.
        inputField = inputField.Replace("gmail", checkWith);
        inputField = inputField.Replace("hotmail", checkWith);
        inputField = inputField.Replace("penis", checkWith);
        inputField = inputField.Replace("vagina", checkWith);
        inputField = inputField.Replace("asshole", checkWith);
        inputField = inputField.Replace("fuck", checkWith);
        inputField = inputField.Replace("bitch", checkWith);
        inputField = inputField.Replace("shit", checkWith);
        inputField = inputField.Replace("cock", checkWith);
        inputField = inputField.Replace("twat", checkWith);
        inputField = inputField.Replace("slut", checkWith);
        inputField = inputField.Replace("dick", checkWith);
        inputField = inputField.Replace("cunt", checkWith);
        inputField = inputField.Replace("nigga", checkWith);
        inputField = inputField.Replace("nigger", checkWith);
        inputField = inputField.Replace("pussy", checkWith);
        inputField = inputField.Replace("bastard", checkWith);
        inputField = inputField.Replace("fag", checkWith);
        inputField = inputField.Replace("gay", checkWith);
        inputField = inputField.Replace("sex", checkWith);
        inputField = inputField.Replace("fuk", checkWith);
        inputField = inputField.Replace("fck", checkWith);
        inputField = inputField.Replace("whore", checkWith);
        inputField = inputField.Replace("negro", checkWith);
        inputField = inputField.Replace("niga", checkWith);
        inputField = inputField.Replace("sperm", checkWith);
        inputField = inputField.Replace("slag", checkWith);
        inputField = inputField.Replace("horny", checkWith);
        inputField = inputField.Replace("porn", checkWith);
        inputField = inputField.Replace("wanker", checkWith);
        inputField = inputField.Replace("shag", checkWith);
        inputField = inputField.Replace("hump", checkWith);
        inputField = inputField.Replace("clit", checkWith);
        inputField = inputField.Replace("fanny", checkWith);
        inputField = inputField.Replace("pervert", checkWith);
        inputField = inputField.Replace("pedophile", checkWith);
        inputField = inputField.Replace("queer", checkWith);
        inputField = inputField.Replace("anus", checkWith);
        inputField = inputField.Replace("blowjob", checkWith);
        inputField = inputField.Replace("handjob", checkWith);
        inputField = inputField.Replace("gollywog", checkWith);
        inputField = inputField.Replace("dildo", checkWith);
        inputField = inputField.Replace("assraped", checkWith);
        inputField = inputField.Replace("bumraped", checkWith);
        inputField = inputField.Replace("incest", checkWith);
        inputField = inputField.Replace("jailbait", checkWith);
        inputField = inputField.Replace("jerk", checkWith);
        inputField = inputField.Replace("jizz", checkWith);
        inputField = inputField.Replace("knobhead", checkWith);
        inputField = inputField.Replace("ladyboy", checkWith);
        inputField = inputField.Replace("muff", checkWith);
        inputField = inputField.Replace("tampon", checkWith);
        inputField = inputField.Replace("paedo", checkWith);
        inputField = inputField.Replace("racist", checkWith);
        inputField = inputField.Replace("rimjob", checkWith);
        inputField = inputField.Replace("testicle", checkWith);
        inputField = inputField.Replace("tranny", checkWith);
        inputField = inputField.Replace("virgin", checkWith);
    }
    
    /// <summary>
    /// PlayerPrefs returns 0 or an empty string for missing keys, so a first run loads every
    /// setting as off and no rewards.
    /// </summary>
    public virtual void load()
    {
        //user selections
        staticV.invertx = UnityEngine.PlayerPrefs.GetInt("INVERTX");
        staticV.inverty = UnityEngine.PlayerPrefs.GetInt("INVERTY");
        staticV.shadows = UnityEngine.PlayerPrefs.GetInt("SHADOWS");
        //user rewards
        staticV.skin = UnityEngine.PlayerPrefs.GetInt("SKIN");
        staticV.mane = UnityEngine.PlayerPrefs.GetInt("MANE");
        staticV.extra = UnityEngine.PlayerPrefs.GetInt("EXTRA");
        staticV.mod = UnityEngine.PlayerPrefs.GetInt("MOD");
        staticV.showName = UnityEngine.PlayerPrefs.GetInt("SHOWNAME");
        staticV.name = UnityEngine.PlayerPrefs.GetString("NAME");
        staticV.plAdverts = UnityEngine.PlayerPrefs.GetInt("PLADVERTS");
        //ensure to set all
        if (staticV.skin == 0)
        {
            staticV.skin = 1;
        }
        if (staticV.mane == 0)
        {
            staticV.mane = 1;
        }
        // An empty or missing name falls back to My Horse, which also seeds the editor text and
        // the floating label.
        if (staticV.name == null || staticV.name == string.Empty)
        {
            staticV.name = "My Horse";
        }
        inputField = staticV.name;
        textMesh.text = staticV.name;
        if (staticV.showName == 1)
        {
            lookArray[5].SetActive(true);
        }
        // Shadows sets the light and writes the value back to staticV.
        Shadows(staticV.shadows);
        // Only On is set here; the labels start as Off from their field values.
        if (staticV.invertx == 1)
        {
            xText = "On";
        }
        if (staticV.inverty == 1)
        {
            yText = "On";
        }
        playerMesh.renderer.material = skins[staticV.skin];
        maneMesh.renderer.material = manes[staticV.mane];
        // extras[0] is never activated, since 0 means no extra.
        if (staticV.extra > 0)
        {
            extras[staticV.extra].SetActive(true);
        }
        // Same effect table as modsOn but without the message, so a saved mod is in force as soon
        // as the level loads.
        if (staticV.mod == 1)
        {
            gameObjects[0].light.intensity = 0;
        }
        else
        {
            if (staticV.mod == 2)
            {
                gameObjects[0].light.intensity = 0.7F;
            }
            else
            {
                if (staticV.mod == 3)
                {
                    multiplyerDN = 10;
                }
                else
                {
                    if (staticV.mod == 4)
                    {
                        UnityEngine.Physics.gravity = new UnityEngine.Vector3(0, -4.5F, 0);
                    }
                    else
                    {
                        if (staticV.mod == 5)
                        {
                            playerScript.multiplyerPush = 3;
                        }
                        else
                        {
                            if (staticV.mod == 6)
                            {
                                foreach (UnityEngine.GameObject horse in npcs)
                                {
                                    if (horse)
                                    {
                                        horse.rigidbody.isKinematic = false;
                                    }
                                }
                                foreach (UnityEngine.GameObject npcCollider in npcColliders)
                                {
                                    if (npcCollider)
                                    {
                                        npcCollider.SetActive(true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Writes every staticV setting and reward under the same keys that load reads.
    /// PlayerPrefs.Save then flushes them to storage without waiting for the application to quit.
    /// </summary>
    public virtual void save()
    {
        //user selections
        UnityEngine.PlayerPrefs.SetInt("INVERTX", staticV.invertx);
        UnityEngine.PlayerPrefs.SetInt("INVERTY", staticV.inverty);
        UnityEngine.PlayerPrefs.SetInt("SHADOWS", staticV.shadows);
        //user rewards
        UnityEngine.PlayerPrefs.SetInt("SKIN", staticV.skin);
        UnityEngine.PlayerPrefs.SetInt("MANE", staticV.mane);
        UnityEngine.PlayerPrefs.SetInt("EXTRA", staticV.extra);
        UnityEngine.PlayerPrefs.SetInt("MOD", staticV.mod);
        UnityEngine.PlayerPrefs.SetInt("SHOWNAME", staticV.showName);
        UnityEngine.PlayerPrefs.SetString("NAME", staticV.name);
        UnityEngine.PlayerPrefs.SetInt("PLADVERTS", staticV.plAdverts);
        UnityEngine.PlayerPrefs.Save();
    }
    
    public virtual void Main()
    {
    }
}

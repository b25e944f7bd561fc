/*
 * Runs one play session of a wave-based archery game as a state machine: Update reads the static
 * gameState each frame and calls one handler, and each handler picks the next state. The path is
 * Check (load settings and offline data), then Intro (fade in, wait for a touch), then ToPlay
 * (fade out, enable the archer and spawner), then Play and Move alternating between waves. A win
 * goes through Victory to Result, and a loss goes straight to Result. Result returns to Check with
 * toState set to 1, which applies rewards, and Finish then counts gold and exp up on the result
 * screen. Tutorial mode routes through ShowTutorial between waves.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayDirectorV001 : MonoBehaviour {
	private const float countLongTime = 0.4f;
	private const int countMax = 4;
	/// <summary>
	/// Seconds of enemy-free frames needed before a cleared wave switches to Move; the tutorial
	/// preloads 2.1 of them.
	/// </summary>
	private const float delayMoveLongTime = 3.2f;
	/// <summary>
	/// Seconds the Move state keeps genMap.SetNextMap true before the next wave starts.
	/// </summary>
	private const float moveLongTime = 2.5f;
	private const float victoryLongTime = 3f;
	/// <summary>
	/// At zero, the result buttons open on the first frame after both counters finish, because any
	/// positive deltaTime already exceeds it.
	/// </summary>
	private const float delayResultLongTime = 0f;						//ดีเลย์แสดง Result เมื่อเสดง Goldและ Exp เสร็จ
	
	/// <summary>
	/// Static, so any component can read the outcome; Start resets it to None each session.
	/// </summary>
	public static GameResult gameResult;										//ผลลัพท์เกม
	/// <summary>
	/// Read by Update every frame to pick the handler; a change made by one handler takes effect on
	/// the next frame.
	/// </summary>
	public static GameState gameState;											//สถานะของเกม
	
	public SoundKeep sound;
	public SoundKeep soundSFX;
	public ArcherControllerV001 archerControl;									//component ของธนูเรา 
	public ArcherStatV001 archerStat;											//component ของธนูเรา 
	public SpawnControlV001 spawnControl;										//component Spawn
	public GenMapV001 genMap;													//component แมพ
	public EnvironmentControllerV001 environmentControllerV001;
	public ResultGetV001 resultGet;												//component หน้าจอ result
	public PlayerInfoV001 playerInfo;											//component เก็บค่าใน game
	
	public GameObject gameplayUI;												//หน้าจอเกม(แสดงออกมาตอนเล่น)
	public Image fadeImage;														//ภาพเฟดสำหรับedit animation
	public Image startImage;													//ภาพStart
	public Image showFinalWave;													//ภาพshowWaveสุดท้าย
	public Text waveText;														//การแสดงเวฟ
	public ShowFinalWaveV001 showFinalWaveClass;								//component showFinal
	public GameObject pauseUI;													//หน้าจอพัก
	public GameObject resultUI;													//หน้าจอแสดง Result
	public GameObject adsUI;													//หน้าจอ Ads
	public Image resultImage;													//ภาพส่าสถานะ Win/Lose
	public Image arrowImage;													//ภาพหาง Win/Lose
	public GameObject finishParticle;											//particleจบเกม
	public GameObject defeatParticle;											//particleแพ้เกม
	public GameObject levelUpParticle;											//particleเลเวลอัพ
	public Transform levelUpPos;												//ตำแหน่ง particle เลเวล
	public Button nextButton;													//ปุ่มไป Stage ถัดไป
	public Text nextText;														//ชื่อปุ่ม สามารถเปลี่ยนNextเป็นAgainได้ในปุ่มสุดท้ายของส่วน
	public Button againButton;													//ปุ่มเล่นอีกครั้ง
	public Button mainmenuButton;												//ปุ่มกลับหน้าหลัก
	public GameObject buttonSetResult;											//ปุ่มทั้งหมดในหน้าResult
	public GameObject notification;												//แจ้งเตือนtextภาษาอังกฤษ
	public AdsControlV001 ads;													//component
	public NotificationControlV001 notificationControl;							//component
	public IntroControllerV001 introController;									//component
	public GameObject introUI;													//หน้าจอ Intro
	public IntroSettingV001 introSetting;										//component
	public SetControllerV001 setController;										//component
	public GameObject tutorialUI;												//หน้าจอ Tutorial
	public ShowGetItemV001 showGetItem;
	public GameObject loadInGame;
	public AllTest allTest;														//ทดสอบเกม
		
	private GameStatV001 gameStat;
	private NetworkControllerV001 networkController;
	private float countTimer;													//เวลาเร็วช้าของจำนวน
	private int countCurrent;													//จำนวนปัจจุบัน
	private int countSound;														//เสียงสาม้ารถปล่อยsoundได้ทั้งหมดกี่รอบ
	private bool countPlaySound;												//เสียงเลขช้า
	private bool waitToPlay;													//การข้ามIntroได้
	private float delayMoveTimer;												//ดีเลย์ ตอนมอนก่อนเดิน หรือ เดิน
	private float moveTimer;													//ดีเลย์ ตอนกำลังเดิน
	private int maxWave;														//wave สูงสุด
	/// <summary>
	/// Synced from spawnControl.GetWave during Move and incremented once on a win; in Endless it is
	/// the wave count saved as the score.
	/// </summary>
	private int currentWave;													//wave ปัจจุบัน
	private float victoryTimer;													//ดีเลย์ ตอนชนะ
	private float delayResultTimer;												//ดีเลย์ บอก resultได้ เมื่อนับ เงิน Exp เสร็จ
	private bool haveFinishParticle;											//มี particle หรือยัง
	private bool congratulationShow;											//แสดงการ์ด
	private bool congratulationOldShow;											//แสดงการ์ด
	private bool nextTutorial;
	/// <summary>
	/// Environment index 0 to 3 chosen for Endless; it is re-rolled every tenth wave to a value
	/// different from the last one.
	/// </summary>
	private int ran;
	
	/// <summary>
	/// Grows only while Endless is in Play or Move, so pauses and transitions are not counted; it
	/// breaks ties between equal wave records.
	/// </summary>
	private float endlessTimer;
	
	/// <summary>
	/// False means the current Check pass has not done its one-time work yet; ToPlayUpdate clears
	/// it so the end-of-game Check pass runs its work again.
	/// </summary>
	private bool check;
	private bool adsOpen;
	
	/// <summary>
	/// Chooses the Check branch: 0 at session start, 1 once ResultUpdate has finished its fade.
	/// </summary>
	private int toState;
	
	private bool playendSound;

	public int GetCurrentWave{get{return currentWave;}}

	/// <summary>
	/// Awake runs before every Start, so the archer and spawner are disabled here before they can
	/// act on the first frame.
	/// </summary>
	void Awake () {
		//สำหรับทดสอบระบบต่างๆ
		if(SystemSetingV001.testMode){
			allTest.initialization();
		}
		
		loadInGame.SetActive(true);
		
		Time.timeScale = 1;														//ตัวแปรความเร็วโลก (เอาเพื่อปรับความเร็วเกม ไม่แนะนำให้แก้ เพราะอาจ error ได้)
		
		archerControl.enabled = false;											//ปิด script ไม่ให้เรายิงธนูได้
		spawnControl.enabled = false;											//ปิด script ไม่ให้ spawn monster ได้
		
		fadeImage.enabled = true;												//เริ่มเกมด้วยภาพฟดไปสว่าง สีขาว
		fadeImage.GetComponent<ImageAnimationV001>().SetSpeedFade = 1.5f;		//ความเร็วของการเฟด				
		
		startImage.enabled = false;												//ปิดรูป Start
		startImage.GetComponent<ImageAnimationV001>().SetSpeedFade = 1;			//ความเร็วของการเฟด
		// The start image begins on the first sprite of its ImageLiberyV001 list.
		startImage.sprite = startImage.GetComponent<ImageLiberyV001>().sprite[0];
		
		countCurrent = 1;														//นับจาก 1
		countSound = 2;																
		
		// Tutorial progress restarts on every load, and tutorial mode always plays subState 0.
		SystemStageV001.currentTutorial = 0;
		if(SystemStageV001.gameMode == GameMode.Tutorial){
			SystemStageV001.subState = 0;
		}
		
		// Both components are looked up on this same GameObject; if either is absent the later
		// network queries or reward reads fail.
		networkController = gameObject.GetComponent<NetworkControllerV001>();
		gameStat = gameObject.GetComponent<GameStatV001>();
	}
	
	/// <summary>
	/// Hides every panel; IntroUpdate reopens the intro panel. The result counters start from the
	/// player's level and exp before the session.
	/// </summary>
	void Start(){
		gameplayUI.SetActive(false);
		pauseUI.SetActive(false);
		resultUI.SetActive(false);
		introUI.SetActive(false);
		tutorialUI.SetActive(false);
		
		introSetting.Refresh();
		
		resultGet.SetLvVal = playerInfo.lv;
		resultGet.SetExpRemainingVal = playerInfo.remainingExp;
		resultGet.SetExpToNext = playerInfo.nextLv;
		
		SystemStageV001.isPlay = true;
		
		notification.SetActive(false);
		
		toState = 0;
		
		// The first Update therefore runs CheckUpdate with toState 0.
		gameState = GameState.Check;
		
		gameResult = GameResult.None;
	}

	void Update () {
		// Pressing P sets every Enemy-tagged object's hp to -100, the same effect as
		// DestroyAllEnemy.
		if(Input.GetKeyDown(KeyCode.P)){
			GameObject[] monster = GameObject.FindGameObjectsWithTag("Enemy");
			for(int i=0; i<monster.Length; i++){
				monster[i].GetComponent<EnemyStatV001>().hp = -100;
			}
		}
		
		if(SystemStageV001.gameMode == GameMode.Tutorial){
			TutorialUpdate();
		}else if(SystemStageV001.gameMode == GameMode.Endless){
			if(gameState == GameState.Play || gameState == GameState.Move){
				endlessTimer += Time.deltaTime;
			}
		}
		
		if(gameState == GameState.Check){
			CheckUpdate();
		}else if(gameState == GameState.Intro){
			IntroUpdate();
		}else if(gameState == GameState.ToPlay){
			ToPlayUpdate();
		}else if(gameState == GameState.Play){
			PlayUpdate();
		}else if(gameState == GameState.Pause){
			PauseUpdate();
		}else if(gameState == GameState.Move){
			MoveUpdate();
		}else if(gameState == GameState.Victory){
			VictoryUpdate();
		}else if(gameState == GameState.Ads){
			AdsUpdate();
		}else if(gameState == GameState.Result){
			ResultUpdate();
		}else if(gameState == GameState.Finish){
			FinishUpdate();
		}else if(gameState == GameState.ShowTutorial){
			ShowTutorialUpdate();
		}
	}
	
	/// <summary>
	/// Check lasts two frames. On the first (check false) it does the work for toState: 0 loads
	/// settings and offline data and queues "GetAdsRandom"; 1 applies rewards through ToFinishGame
	/// and saves offline data. On the next frame (check true) it moves to Intro, or starts the end
	/// animation and enters Finish.
	/// </summary>
	void CheckUpdate(){
		if(!check){
			check = true;
			switch(toState){
			case 0:
				if(SystemStageV001.gameMode == GameMode.Endless){
					// Random.Range with integers excludes the upper bound, so ran is 0 to 3.
					ran = Random.Range(0,4);
					environmentControllerV001.SetCheck = ran;
				}
				setController.SetHand();
				SystemSetingV001.Load();
				OfflinePlayerInfoDataV001.instance.Create();
				OfflinePlayerInfoDataV001.instance.Load(new NetworkResult());
				networkController.query.Add("GetAdsRandom");
				break;
			case 1:
				ToFinishGame();
				OfflinePlayerInfoDataV001.instance.Save(new NetworkResult());
				break;
			}
		}else{
			switch(toState){
			case 0:
				gameState = GameState.Intro;
				break;
			case 1:
				ToFinishGamePlayAnimation();
				gameState = GameState.Finish;
				break;
			}
		}
	}
	
	/// <summary>
	/// The panel switches run every frame in this state. Once the fade-in finishes, the first frame
	/// calls introController.SetTo(1) and sets waitToPlay. After the intro reports finished, a
	/// touch (or S in the editor) sends SetTo(0) and moves to ToPlay.
	/// </summary>
	void IntroUpdate(){
		gameplayUI.SetActive(false);
		pauseUI.SetActive(false);
		resultUI.SetActive(false);
		introUI.SetActive(true);
		loadInGame.SetActive(false);
		
		fadeImage.GetComponent<ImageAnimationV001>().FadeTo(true);
		if(fadeImage.GetComponent<ImageAnimationV001>().GetFinish){
			if(!waitToPlay){
				introController.SetTo(1);
				waitToPlay = true;
			}else{
				if(introController.GetFinish){
					if(Input.touchCount > 0 || Input.GetKeyDown(KeyCode.S)){			//Input.GetKeyDown(KeyCode.S)ไว้ทดสอบตอน {Editor}
						waitToPlay = false;
						introController.SetTo(0);
						gameState = GameState.ToPlay;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Play is entered only after the intro controller, the fade-out and showFinalWaveClass have
	/// all reported finished. Player and archer values are refreshed here so cards and stats take
	/// effect before the first shot.
	/// </summary>
	void ToPlayUpdate(){
		if(introController.GetFinish){
			fadeImage.GetComponent<ImageAnimationV001>().FadeTo(false);
			if(fadeImage.GetComponent<ImageAnimationV001>().GetFinish){
				if(showFinalWaveClass.GetFinish){
					introUI.SetActive(false);
					fadeImage.enabled = false;
					fadeImage.GetComponent<ImageAnimationV001>().maxFade = 1;			//set fade
					fadeImage.sprite = null;											//set fade
					
					playerInfo.GetAllCardStatus();										//set playerinfo
					playerInfo.RefreshValue();											//set playerinfo
					archerStat.RefreshValue();											//set playerinfo
					// Reset so that the later Check pass with toState 1 performs its work instead
					// of skipping straight to its transition.
					check = false;
					if(SystemStageV001.gameMode != GameMode.Tutorial){
						archerControl.enabled = true;									//on playerControl
						spawnControl.enabled = true;									//on monsterControl
						spawnControl.Interlize();
						gameState = GameState.Play;										//changg state to "Play"
					}else{
						GotoTutorial();
						gameState = GameState.ShowTutorial;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Each frame runs three separate checks: wave cleared, all waves finished, archer dead. The
	/// death check comes last, so a frame where HP is at or below 0 ends as Lose even if the win
	/// branch ran first.
	/// </summary>
	void PlayUpdate(){
		gameplayUI.SetActive(true);
		// The archer is re-enabled only once no finger is on the screen, so a touch held over from
		// a tutorial panel does not fire.
		if(!archerControl.enabled){
			if(Input.touchCount == 0){
				archerControl.enabled = true;
				setController.CanTouch(true);
			}
		}
		
		// The spawner reporting a different wave number than currentWave signals that a wave
		// ended; Move later copies the new number in.
		if(currentWave != spawnControl.GetWave){
			if(!spawnControl.GetFinishAllWave){
				if(GameObject.FindGameObjectsWithTag("Enemy").Length == 0){
					if(GameObject.FindGameObjectsWithTag("Effect").Length == 0){
						if(SystemStageV001.gameMode == GameMode.Tutorial){
							tutorialUI.GetComponent<TutorialControllerV002>().CompleteTutorialText();
						}
						// The delay grows only on frames with no enemies and no effects, and it is
						// not reset when they reappear, so the 3.2 s is summed over clear frames.
						delayMoveTimer += Time.deltaTime;
						if(delayMoveTimer>delayMoveLongTime){
							if(SystemStageV001.gameMode != GameMode.Tutorial){
								// The final-wave banner shows when currentWave equals
								// GetMaxWave-2; otherwise the wave text shows currentWave+2, e.g.
								// currentWave 0 shows "WAVE : 2".
								if(currentWave == spawnControl.GetMaxWave-2){
									showFinalWaveClass.SetTo(1);
									sound.PlayClip(1);
									soundSFX.PlayClip(1);
								}else{
									showFinalWaveClass.ResetScreen();
									showFinalWaveClass.SetTo(3);
									waveText.text = "WAVE : "+(currentWave+2);
								}
								if(spawnControl.GetSpawnBoss){
									showFinalWave.sprite = showFinalWave.GetComponent<ImageLiberyV001>().sprite[1];
								}else{
									showFinalWave.sprite = showFinalWave.GetComponent<ImageLiberyV001>().sprite[0];
								}
							}
							DestroyAllEnemy();
							delayMoveTimer = 0;
							
							if(SystemStageV001.gameMode == GameMode.Endless){
								// Fires when the wave about to finish is a multiple of ten, e.g.
								// currentWave 9 gives (9+1)%10 == 0; the loop re-rolls until the
								// index differs from the previous one.
								if((currentWave+1)%10 == 0){
									bool loop = false;
									do{
										int forRan = Random.Range(0,4);
										if(ran != forRan){
											ran = forRan;
											loop = false;
										}else{
											loop = true;
										}
									}while(loop);
									environmentControllerV001.SetCheck = ran;
								}
							}
							
							gameState = GameState.Move;
						}
					}
				}
			}
		}
		// Unlike the wave-clear path, this does not wait for Effect objects. currentWave is bumped
		// so the last wave counts in the Endless score.
		if(spawnControl.GetFinishAllWave){
			if(GameObject.FindGameObjectsWithTag("Enemy").Length == 0){
				if(SystemStageV001.gameMode == GameMode.Tutorial){
					tutorialUI.GetComponent<TutorialControllerV002>().CompleteTutorialText();
				}
				currentWave++;
				
				gameResult = GameResult.Win;
				gameState = GameState.Victory;
			}
		}
		if(archerControl.GetComponent<ArcherStatV001>().HP <= 0){
			gameResult = GameResult.Lose;
			gameState = GameState.Result;
		}                               
	}
	
	void PauseUpdate(){
		
	}
	
	/// <summary>
	/// Holds genMap.SetNextMap true for 2.5 s while copying the spawner's wave number each frame.
	/// It then clears the flag and timer, hides the banner, stops the SFX, and starts the next
	/// spawn, or the next tutorial step in tutorial mode.
	/// </summary>
	void MoveUpdate(){
		genMap.SetNextMap = true;
		currentWave = spawnControl.GetWave;
		moveTimer += Time.deltaTime;
		
		if(moveTimer>moveLongTime){
			genMap.SetNextMap = false;
			moveTimer = 0;
			showFinalWaveClass.SetTo(0);
			soundSFX.StopClip();
			if(SystemStageV001.gameMode != GameMode.Tutorial){
				spawnControl.StartSpawn();
				gameState = GameState.Play;
			}else{
				GotoTutorial();
			}
		}
	}
	
	/// <summary>
	/// victoryTimer is never reset, which relies on Victory being entered only once per session.
	/// </summary>
	void VictoryUpdate(){
		victoryTimer += Time.deltaTime;
		
		if(victoryTimer > victoryLongTime){
			gameState = GameState.Result;
		}
	}
	
	/// <summary>
	/// Runs every frame until the fade-in finishes. The Endless record is replaced when more waves
	/// were reached, or the same count was reached in less time. After a save on the first frame,
	/// the repeat frames find equal waves and an equal time and change nothing.
	/// </summary>
	void ResultUpdate(){
		if(SystemStageV001.gameMode == GameMode.Endless){
			Debug.Log("Endless Wave : "+currentWave+"  userScoreWave : "+JalnovexFacebookAPI.Instance.userScoreWave);
			Debug.Log("Endless Timer : "+endlessTimer);
			if(currentWave > JalnovexFacebookAPI.Instance.userScoreWave){
				JalnovexFacebookAPI.Instance.userScoreWave = currentWave;
				JalnovexFacebookAPI.Instance.userScoreTime = endlessTimer;
				SystemStageV001.endlessSave = true;
				Debug.Log("Endless Save!");
			}else if(currentWave==JalnovexFacebookAPI.Instance.userScoreWave && endlessTimer < JalnovexFacebookAPI.Instance.userScoreTime){
				JalnovexFacebookAPI.Instance.userScoreWave = currentWave;
				JalnovexFacebookAPI.Instance.userScoreTime = endlessTimer;
				SystemStageV001.endlessSave = true;
				Debug.Log("Endless Save!");
			}
		}
		
		gameplayUI.SetActive(false);
		if(gameResult == GameResult.Win){
			resultImage.sprite = resultImage.GetComponent<ImageLiberyV001>().sprite[0];
			arrowImage.sprite = arrowImage.GetComponent<ImageLiberyV001>().sprite[0];
			// On the last stage of a set the next button reads AGAIN.
			if(SystemStageV001.subState >= SystemStageV001.maxState){
				nextText.text = "AGAIN";
			}
		}else if(gameResult == GameResult.Lose){
			resultImage.sprite = resultImage.GetComponent<ImageLiberyV001>().sprite[1];
			arrowImage.sprite = arrowImage.GetComponent<ImageLiberyV001>().sprite[1];
			//setpotision 
			againButton.transform.localPosition = nextButton.transform.localPosition;
			nextButton.gameObject.SetActive(false);
		}
		if(SystemStageV001.gameMode == GameMode.Tutorial){
			//setposition
			mainmenuButton.transform.localPosition = againButton.transform.localPosition;
			againButton.gameObject.SetActive(false);
			nextButton.gameObject.SetActive(false);
		}
		fadeImage.enabled = true;
		fadeImage.GetComponent<ImageAnimationV001>().FadeTo(true);
		// Once the fade finishes, the buttons are hidden and the second Check pass applies
		// rewards.
		if(fadeImage.GetComponent<ImageAnimationV001>().GetFinish){
			
			toState = 1;
			
			buttonSetResult.SetActive(false);
			gameState = GameState.Check;
		}
	}
	
	void AdsUpdate(){
	}
	/// <summary>
	/// After the fade-out, CalculateResult advances the counters each frame. A touch jumps them to
	/// final values and opens the buttons. The card display fires once, when congratulationShow
	/// first differs from its old copy. The win or defeat particle spawns once, guarded by
	/// haveFinishParticle, after the end animation started by SetTo(2) reports finished.
	/// </summary>
	void FinishUpdate(){
		fadeImage.GetComponent<ImageAnimationV001>().FadeTo(false);
		if(fadeImage.GetComponent<ImageAnimationV001>().GetFinish){
			CalculateResult();
			if(Input.touchCount > 0){
				LoadPlayerInfoValue();
				OpenButton();
				// Cards are shown for every tutorial result and otherwise only when at least one
				// card was obtained.
				if(SystemStageV001.gameMode == GameMode.Tutorial || gameStat.obtainedCard.Count > 0){
					congratulationShow = true;
				}
			}
			fadeImage.enabled = false;
		}
		if(gameResult == GameResult.Win){
			if(congratulationShow != congratulationOldShow){
				showGetItem.ShowCard();
				congratulationOldShow = congratulationShow;
				Debug.Log("Show");
			}
		}
		if(showFinalWaveClass.GetFinish){
			if(!showFinalWaveClass.GetSetTo){
				if(!haveFinishParticle){
					if(gameResult == GameResult.Win){
						Instantiate(finishParticle,resultImage.transform.position+new Vector3(0,0,-2),Quaternion.identity);
						haveFinishParticle = true;
						sound.PlayClip(2);
					}else if(gameResult == GameResult.Lose){
						Instantiate(defeatParticle,resultImage.transform.position+new Vector3(0,0,-2),Quaternion.Euler(-90,0,0));
						haveFinishParticle = true;
						sound.PlayClip(3);
					}
				}
				
				sound.GetComponent<AudioSource>().loop = false;
				playendSound = false;
			}
		}
	}
	
	/// <summary>
	/// Archer input is held off while a tutorial panel is up. A touch (or S) only marks
	/// nextTutorial; the panel closes on the first frame without a touch, so the step advances on
	/// release. GotoTutorial has already incremented currentTutorial, so 1 here means step 0 was
	/// just shown and the spawner needs its first Interlize.
	/// </summary>
	void ShowTutorialUpdate(){
		archerControl.enabled = false;
		setController.CanTouch(false);
		Debug.Log("YES");
		if(Input.touchCount > 0 || Input.GetKeyDown(KeyCode.S)){
			tutorialUI.GetComponent<TutorialControllerV002>().tutorialInGame.gameObject.SetActive(true);
			nextTutorial = true;
		}else if(nextTutorial){
			tutorialUI.SetActive(false);
			nextTutorial = false;
			if(SystemStageV001.currentTutorial == 1){
				spawnControl.enabled = true;
				spawnControl.Interlize();
				gameState = GameState.Play;
			}else{
				if(SystemStageV001.currentTutorial == 4){
					// Preloads the move delay so the next cleared wave moves after about 1.1 s of
					// clear frames instead of 3.2 s.
					delayMoveTimer = 2.1f;
				}
				spawnControl.StartSpawn();
				gameState = GameState.Play;
			}
		}
	}
	
	void TutorialUpdate(){
		
	}
	
	/// <summary>
	/// On a win at or beyond the unlocked stage, clearStage is raised to subState if lower.
	/// Tutorial mode sets subState and clearStage to -1, so unlockStage becomes 0. Rewards from
	/// gameStat are then added to playerInfo.
	/// </summary>
	void SetPlayerInfoValue(){
		Debug.Log("Card");
		if(playerInfo.unlockStage <= SystemStageV001.subState && gameResult == GameResult.Win){
			if(SystemSetingV001.clearStage < SystemStageV001.subState){
				SystemSetingV001.clearStage = SystemStageV001.subState;
			}
			if(SystemStageV001.gameMode == GameMode.Tutorial){
				SystemStageV001.subState = -1;
				SystemSetingV001.clearStage = -1;
			}
			SystemSetingV001.Save();
			playerInfo.unlockStage = SystemStageV001.subState+1;
		}
		
		// Checked before the session's exp is added, so it applies only to a tutorial player who
		// had no exp before it.
		if(SystemStageV001.gameMode == GameMode.Tutorial && playerInfo.exp == 0){
			SystemSetingV001.getBook = true;
		}
		SystemSetingV001.Save();
		
		playerInfo.gold += gameStat.obtainedGold;
		playerInfo.orb += gameStat.obtainedOrb;
		playerInfo.exp += gameStat.obtainedExp;
		playerInfo.haveItemID = archerStat.haveItemID;
		playerInfo.RefreshValue();
		for(int i=0;i<gameStat.obtainedCard.Count;i++){
			int changeToNumber = 0;
			for(int j=0;j<playerInfo.haveCard.Length;j++){
				// Card IDs are compared with the 1-based index padded to four digits, e.g. "0003"
				// matches j = 2 and increments haveCard[2].
				if(gameStat.obtainedCard[i] == (j+1).ToString("D4")){
					changeToNumber = j;
					break;
				}
			}
			playerInfo.haveCard[changeToNumber]++;
		}
	}
	
	/// <summary>
	/// Jumps the counters to their final values. Rewards have already been applied by CheckOrb, so
	/// lv and exp here are post-session.
	/// </summary>
	void LoadPlayerInfoValue(){
		resultGet.SetGoldVal = gameStat.obtainedGold;
		resultGet.SetOrbVal = gameStat.obtainedOrb;
		resultGet.SetExpObtainedVal = gameStat.obtainedExp;
		resultGet.SetLvVal = playerInfo.lv;
		resultGet.SetExpRemainingVal = playerInfo.remainingExp;
		resultGet.SetExpToNext = playerInfo.nextLv;
	}
	
	/// <summary>
	/// Called once per frame. Each call moves gold up by 10 and shown exp by 5 until it reaches the
	/// target, then clamps to the exact value. E.g. obtainedGold 25 from 0 shows 10, 20, 30, then
	/// 25.
	/// </summary>
	void CalculateResult(){	
		bool setGold = false;								//แสดงเงินเสร็จแล้ว
		bool setExp = false;								//แสดงค่าexpเสร็จแล้ว
		
		int setCal = 10;
			
		// The displayed remaining exp climbs during counting; reaching the threshold triggers
		// LevelUp, which resets it to 0.
		if(resultGet.SetExpRemainingVal >= resultGet.SetExpToNext){					//เลเวลอัพ
			LevelUp();
		}
		
		if(resultGet.SetGoldVal < gameStat.obtainedGold){
			resultGet.SetGoldVal += setCal;
		}else{
			setGold = true;
			resultGet.SetGoldVal = gameStat.obtainedGold;
		}
		
		if(resultGet.SetExpObtainedVal < gameStat.obtainedExp){
			// (int)(10*0.5f) is 5, so exp counts half as fast as gold.
			resultGet.SetExpObtainedVal += (int)(setCal*0.5f);
			resultGet.SetExpRemainingVal += (int)(setCal*0.5f);
		}else{
			setExp = true;
			resultGet.SetExpObtainedVal = gameStat.obtainedExp;
			// Once counting is done, the remaining exp snaps to the player's real value after
			// RefreshValue.
			resultGet.SetExpRemainingVal = playerInfo.remainingExp;
		}

		if(setGold && setExp){//---------------------------------------------------------------------------set ผลลัพธ์เมื่อนับค่าทุกอย่างเสร็จ
			delayResultTimer += Time.deltaTime;
			if(delayResultTimer > delayResultLongTime){
				OpenButton();
				congratulationShow = true;
			}
		}
		
	}
	
	/// <summary>
	/// The new threshold is 1000 + floor(lv*200*lv*0.5), i.e. 1000 + 100*lv²; reaching level 3
	/// gives 1900.
	/// </summary>
	void LevelUp(){
		resultGet.SetLvVal++;
		resultGet.SetExpRemainingVal = 0;
		resultGet.SetExpToNext = 1000 + Mathf.FloorToInt(resultGet.SetLvVal * 200 * (resultGet.SetLvVal * 0.5f));
		Instantiate(levelUpParticle,levelUpPos.position+new Vector3(0,0,-2),Quaternion.identity);
		
		soundSFX.PlayClip(0);
	}
	
	/// <summary>
	/// Three orbs per level gained, e.g. level 4 to 6 gives 6.
	/// </summary>
	int GetOrb(int oldLv,int nextLv){
		int obt = nextLv - oldLv;
		return obt*3;
	}
	
	void OpenAds(){
		networkController.query.Add("IncrementAds");
		adsOpen = true;
	}
	
	/// <summary>
	/// Shows tutorial step currentTutorial and then increments it, so ShowTutorialUpdate sees the
	/// index of the next step.
	/// </summary>
	void GotoTutorial(){
		tutorialUI.SetActive(true);
		gameplayUI.SetActive(true);
		archerControl.enabled = false;
		tutorialUI.GetComponent<TutorialControllerV002>().SetTutorial(SystemStageV001.currentTutorial);
		
		SystemStageV001.currentTutorial++;
		gameState = GameState.ShowTutorial;
	}
	
	/// <summary>
	/// The order matters: the old level is read and the result counters are seeded before
	/// SetPlayerInfoValue refreshes playerInfo, so orbs come from the level difference.
	/// </summary>
	void CheckOrb(){
		int lv = playerInfo.lv;
		
		resultGet.SetLvVal = playerInfo.lv;
		resultGet.SetExpRemainingVal = playerInfo.remainingExp;
		resultGet.SetExpToNext = playerInfo.nextLv;

		SetPlayerInfoValue();
		
		playerInfo.orb += GetOrb(lv,playerInfo.lv);
	}
	
//---------------------------------------------Button-------------------------------------------------------
	
	public void PauseGame(){											//ปุ่ม pause
		// Toggles only between Play and Pause, and is ignored in any other state. A timeScale of 0
		// stops the deltaTime-driven timers, and PauseUpdate does nothing.
		if(gameState == GameState.Play){
			Debug.Log("Pause!");
			gameState = GameState.Pause;
			Time.timeScale = 0;
			pauseUI.SetActive(true);
		}else if(gameState == GameState.Pause){
			Debug.Log("Play!");
			gameState = GameState.Play;
			Time.timeScale = 1;
			pauseUI.SetActive(false);
		}
	}
	
	public void EndGame(){										//ยิงธนูไปแล้วทำลายมอนทั้งหมดในทันที เพื่อจบเกม
		// Sets the spawner's born-monster count to 999 before killing every enemy on screen.
		spawnControl.SetCurrentMonsterBorn = 999;
		GameObject[] monster = GameObject.FindGameObjectsWithTag("Enemy");
		for(int i=0; i<monster.Length; i++){
			monster[i].GetComponent<EnemyStatV001>().hp = -100;
		}
	}
	
	public void DestroyAllEnemy(){										//ทำลายมอนทั้งหมดในทันที
		GameObject[] monster = GameObject.FindGameObjectsWithTag("Enemy");
		for(int i=0; i<monster.Length; i++){
			monster[i].GetComponent<EnemyStatV001>().hp = -100;
		}
	}

	/// <summary>
	/// Runs once from the Check pass with toState 1: it applies rewards and prepares the final-wave
	/// class for the end animation at speed 2.
	/// </summary>
	public void ToFinishGame(){											//ออกจากเกม
		CheckOrb();
		showFinalWaveClass.ResetScreen();
		showFinalWaveClass.speedSet = 2;
		resultUI.SetActive(true);
		
		
	}
	
	public void ToFinishGamePlayAnimation(){
		showFinalWaveClass.SetTo(2);
		// FinishUpdate clears this flag once the end animation has finished.
		playendSound = true;
	}
	
	public void OpenButton(){											//เปิดปุ่ม
		buttonSetResult.SetActive(true);
	}
	
	/// <summary>
	/// Adds the obtained gold and exp to the player a second time, plus orbs for any extra levels,
	/// and only then doubles gameStat so the result screen shows the doubled totals. E.g. 50 gold
	/// already granted gets another 50, and the screen figure becomes 100.
	/// </summary>
	public void GoldX2(){												//กดช 2 เท่า
		int lv = playerInfo.lv;
		playerInfo.gold += gameStat.obtainedGold;
		playerInfo.exp += gameStat.obtainedExp;
		playerInfo.RefreshValue();
		playerInfo.orb += GetOrb(lv,playerInfo.lv);
		resultGet.PlayEndAnimation();
		gameStat.obtainedGold = gameStat.obtainedGold*2;
		gameStat.obtainedExp = gameStat.obtainedExp*2;
	}
	
	
}

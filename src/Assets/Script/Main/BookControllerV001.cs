/*
 * Sells a random stat book and plays its reveal. BuyBook takes 20000 gold unless free, draws a
 * stat and a bonus, adds it to playerInfo, fills the book image and text, saves, and arms
 * buyBookActive. Update then steps bookActiveUpdate each frame. The book grows to full size,
 * shakes once, keeps growing while a particle and clip 0 play, and after 2.5 seconds hides itself,
 * switches inMenu to state 4 and queues clip 1 for 0.4 seconds later. CheckGold sets the sub menu
 * to state 1 when the player can pay and to state 2 when they cannot.
 */
using UnityEngine;

public class BookControllerV001 : MonoBehaviour {

	private const float delayParticleTime = 2.5f;
	private const float longtimesoundFinish = 0.4f;
	/// <summary>
	/// Set in Awake, so the last instance to wake is the one returned.
	/// </summary>
	private static BookControllerV001 _instance;
	
	public SoundKeep sound;
	public NetworkControllerV001 networkController;
	public PlayerInfoV001 playerInfo;
	public MainMenuControllerV001 inMenu;
	public MainMenuControllerV001 inSubMenu;
	public NotificationControlV001 notificationControl;

	public UnityEngine.UI.Image book;
	public GameObject particle;
	public ImageShakeV001 imageShake;
	public UnityEngine.UI.Text[] bookDescript;
	public UnityEngine.UI.Image buyBook;

	private BookLiberyV001 bookLibery;
	private bool buyBookActive;
	private int packageID;
	private float speedScale;
	private float delayTimer;
	private GameObject pointerParticle;
	private bool shake;
	private int getBook;
	private int getVal;
	private float timersoundFinish;
	private bool soundFinish;
	
	public static BookControllerV001 instance
	{
		get { return _instance; }
	}
	
	void Awake()
	{
		bookLibery = gameObject.GetComponent<BookLiberyV001>();
		_instance = this;
	}
	
	void Update()
	{
		// The reveal is paused until the sub menu reports it has finished and no network queries
		// are queued.
		if(buyBookActive && inSubMenu.GetFinish && networkController.query.Count == 0)
		{
			bookActiveUpdate();					
		}
		SoundFinishUpdate();
	}

	private void SoundFinishUpdate()
	{
		if(soundFinish)
		{
			timersoundFinish += Time.deltaTime;
			// Clip 1 plays once, 0.4 seconds after the reveal ends, and the timer is reset for the
			// next purchase.
			if(timersoundFinish > longtimesoundFinish)
			{
				sound.PlayClip(1);
				soundFinish = false;
				timersoundFinish = 0;
			}
		}
	}
	
	private void bookActiveUpdate()
	{
		// speedScale is fixed per frame, not per second. At 60 fps it is about 0.0167, so growing
		// from 0 to 1 takes about 60 frames.
		if(book.transform.localScale.x < 1.0f)
		{
			book.transform.localScale += new Vector3(speedScale,speedScale,speedScale);
		}
		else 
		{
			if(!shake)
			{
				// The shake starts once; the branch below waits until imageShake reports it has
				// finished.
				imageShake.FixShaking();
				shake = true;
			}
			else if(shake && imageShake.GetFinish)
			{
				book.transform.localScale += new Vector3(speedScale,speedScale,speedScale);
				if(pointerParticle == null)
				{
					// The particle spawns 0.85 units along negative z from the book. It and clip 0
					// start only while pointerParticle is null.
					pointerParticle = Instantiate(particle, book.transform.position + new Vector3(0.0f,0.0f,-0.85f), Quaternion.identity) as GameObject;
					sound.PlayClip(0);
				}
				delayTimer += Time.deltaTime;
				
				if(delayTimer > delayParticleTime)
				{	
					buyBookActive = false;
					delayTimer = 0.0f;
					inMenu.SetTo(4);
					// The book is moved far off screen and scaled to zero, and shake is cleared so
					// the next purchase starts again from the grow step.
					book.transform.localPosition = new Vector3(3000,3000,0);
					book.transform.localScale = new Vector3(0,0,0);
					shake = false;				
					soundFinish = true;
				}
			}
		}
	}

	/// <summary>
	/// Clears the previous purchase's values so only the stat drawn now is non-zero.
	/// </summary>
	private void ResetPlusDum()
	{	
			bookLibery.plusDumStatusHp = 0;
			bookLibery.plusDumStatusATK = 0;
			bookLibery.plusDumStatusDEF = 0;
	}

	private void ActiveBook()
	{
		buyBookActive = true;
		inMenu.SetTo(1);
		inSubMenu.SetTo(0);
		delayTimer = 0.0f;
	}

	public void BuyBook(bool free = false)
	{	
		ResetPlusDum();
		inSubMenu.SetTo(0);
		// This frame's deltaTime is captured once and reused as the per-frame growth step for the
		// whole reveal.
		speedScale = 1.0f * Time.deltaTime;

		switch(packageID)
		{
			case 0:
			{
				if(!free)
				{
					playerInfo.gold -= 20000;
				}
				
				// Integer Random.Range excludes its maximum, so the stat is 0 to 2 and the value
				// is 1 to 5. HP is doubled to 2 to 10, so drawing HP with 3 gives +6.
				getBook = Random.Range(0,3);
				getVal = Random.Range(1,6);
				if(getBook == 0) 
				{ 
					getVal = getVal * 2; 
				}			
				
				switch (getBook)
				{			
					case 0:
					{
						playerInfo.hpPlus += getVal;
						buyBook.sprite = bookLibery.bookImage[0];
						bookDescript[0].text = "CONGRATULATION !!\n YOU GOT <color=#4fe614>HP</color>";
						bookDescript[1].text = "+" + getVal;
						bookLibery.plusDumStatusHp = getVal;
						break;
					}
					case 1:
					{
						playerInfo.atkPlus += getVal;
						buyBook.sprite = bookLibery.bookImage[1];
						bookDescript[0].text = "CONGRATULATION !!\n YOU GOT <color=#4fe614>ATTACK</color>";
						bookDescript[1].text = "+" + getVal;
						bookLibery.plusDumStatusATK = getVal;
						break;
					}
					case 2:
					{
						playerInfo.defPlus += getVal;
						buyBook.sprite = bookLibery.bookImage[2];
						bookDescript[0].text = "CONGRATULATION !!\n YOU GOT <color=#4fe614>DEFENCE</color>";
						bookDescript[1].text = "+" + getVal;
						bookLibery.plusDumStatusDEF = getVal;
						break;
					}
				
				}
				break;
			}
		
		}
		// The stat change is saved before the reveal starts.
		OfflinePlayerInfoDataV001.instance.Save(new NetworkResult());
		ActiveBook();
		// The book starts at the origin with zero scale, so the grow step starts from nothing.
		book.transform.localPosition = new Vector3(0,0,0);
		book.transform.localScale = new Vector3(0,0,0);
		playerInfo.RefreshValue();
	}

	public void CheckGold()
	{
		switch(packageID)
		{
			case 0:
			{
				if(playerInfo.gold >= 20000)
				{
					inSubMenu.SetTo(1);
				}
				else
				{
					inSubMenu.SetTo(2);
				}
				break;
			}
		}
	}

}

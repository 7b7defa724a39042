/*
 * Pause menu shared by the level and black hole scenes; each action uses LevelUI.instance and
 * falls back to BlackHoleUI when it is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseWindow : Window
{

	[SerializeField]
	private Button restartButton;
	
	[SerializeField]
	private Button finishButton;

	[SerializeField]
	private Button closeButton;
	
	[SerializeField]
	private Button settingsButton;
	
	private void Awake()
	{
		restartButton.onClick.AddListener(()=>
		                                  {
			Application.LoadLevel(Application.loadedLevel);
			Time.timeScale = 1;
		}
		);
		
		finishButton.onClick.AddListener(()=>
		                                  {
			if(LevelUI.instance != null)
			{
				LevelUI.instance.ShowResult();
			}
			else
			{
				BlackHoleUI.instance.ShowResult();
			}
			
		}
		);
		
		closeButton.onClick.AddListener(()=>
		                                {
			// Resuming shows that scene's pause button again, sets time scale back to 1 and
			// reactivates the player before the window closes.
			if(LevelUI.instance != null)
			{
				LevelUI.instance.pauseBtn.gameObject.SetActive(true);
			}
			else
			{
				BlackHoleUI.instance.pauseBtn.gameObject.SetActive(true);
			}
			Time.timeScale = 1;
			Player.Instance.Activate();
			Close();
		}
		);
		
		settingsButton.onClick.AddListener(()=>{
			WindowsController.instance.OpenSettings();
		}
		);
	}
	
	public override void Update()
	{
		// Escape resumes the game the same way as the close button.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			closeButton.onClick.Invoke();
		}
	}
	
}

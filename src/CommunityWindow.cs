/*
 * Community menu: each social button opens a fixed external page in the browser through
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommunityWindow : Window
{
	
	[SerializeField]
	private Button closeButton;
	
	[SerializeField]
	private Button facebookButton;
	
	[SerializeField]
	private Button vkButton;
	
	[SerializeField]
	private Button gplusButton;
	
	[SerializeField]
	private Button twitterButton;
	
	[SerializeField]
	private Button okButton;
	
	[SerializeField]
	private Button webSiteButton;
	
	private void Awake()
	{
		closeButton.onClick.AddListener(()=>{
			// Without a MapUI instance, meaning outside the map scene, closing reopens the pause
			// window through WindowsController instead of only closing this window.
			if(MapUI.instance == null)
				WindowsController.instance.OpenPause();
			else
				Close();
		});
		
		twitterButton.onClick.AddListener(()=>{
			Application.OpenURL("https://twitter.com/example_studio");
		});
		
		webSiteButton.onClick.AddListener(()=>{
			Application.OpenURL("https://studio.example");
		});
		
		gplusButton.onClick.AddListener(()=>{
			Application.OpenURL("https://plus.google.com/u/0/communities/000000000000000000000");
		});
		
		okButton.onClick.AddListener(()=>{
			Application.OpenURL("http://ok.ru/group/00000000000000");
		});
		
		vkButton.onClick.AddListener(()=>{
			Application.OpenURL("https://vk.com/club00000000");
		});
		
		facebookButton.onClick.AddListener(()=>{
			Application.OpenURL("https://www.facebook.com/pages/Space-Conflict-Invasion/000000000000000");
		});
	}
}

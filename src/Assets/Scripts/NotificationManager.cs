/*
 * Queues on-screen notifications and spawns each one as a GameObject under a parent. Callers push
 * entries through the Add methods into three separate queues. Each frame, Update takes the next
 * entry from a queue only when the object it last spawned for that queue is gone. Entries in one
 * queue therefore play one after another, while the three queues can overlap. CreateNotification
 * picks a builder by type, and each builder attaches a ShinningOnce or ShinningText component and
 * places the result. Init must set the parent before anything is dequeued, because every builder
 * attaches its objects to it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NotificationManager : MonoBehaviour
{
	/// <summary>
	/// Value type holding everything a builder needs. Whether imageName or textMessage matters
	/// depends on notifType, and the Add methods set the other one to an empty string.
	/// </summary>
	private struct Notification
	{
		public Vector2 position;
		public Vector2 size;
		
		public string imageName;
		
		/// <summary>
		/// The three timing values go unchanged to ShinningOnce or ShinningText Init, in appear,
		/// disappear, hold order.
		/// </summary>
		public float appearTime;
		public float disappearTime;
		public float holdTime;
		
		/// <summary>
		/// Besides going to the tweener, the image builders rename their object to this value and
		/// choose a sound from it.
		/// </summary>
		public string effectName;
		
		
		public NotificationType notifType;
		public string textMessage;
		
		public Notification(Vector2 newPosition, Vector2 newSize, string newImageName, 
		                    float newAppearTime, float newDisappearTime, float newHoldTime, 
		                    string newEffectName, string newTextMessage, NotificationType newNotifType)
		{
			position = newPosition;
			size = newSize;
			
			imageName = newImageName;
			
			appearTime = newAppearTime;
			disappearTime = newDisappearTime;
			holdTime = newHoldTime;
			
			effectName = newEffectName;
			
			textMessage = newTextMessage;
			
			notifType = newNotifType;
		}
	}
	
	/// <summary>
	/// Main channel for image, banner and text entries; only one object spawned from it is tracked
	/// at a time.
	/// </summary>
	private Queue<Notification> m_notifQueue = new Queue<Notification>();
	
	/// <summary>
	/// Separate channel, so a multi-image entry can show while a main-channel object is still on
	/// screen.
	/// </summary>
	private Queue<Notification> m_notifMultiQueue = new Queue<Notification>();
	
	/// <summary>
	/// Entries here always go to CreateSecondsAddedNotification, whatever their type field holds.
	/// </summary>
	private Queue<Notification> m_notifSecondsAdded = new Queue<Notification>();
	
	/// <summary>
	/// Object spawned for the main queue; Update treats the queue as free once this is null or
	/// destroyed.
	/// </summary>
	private GameObject m_curEffect = null;
	
	private GameObject m_curMultiEffect = null;

	private GameObject m_curSecondsAddedEffect = null;
	
	private GameObject m_parent = null;
	
	public NotificationManager() {}
	
	/// <summary>
	/// Values start at 1, so a zero-valued field matches none of the named members.
	/// </summary>
	public enum NotificationType { Image = 1, TextInGame = 2, TextMenu = 3, ImageBanner = 4 }
	
	/// <summary>
	/// Clears the tracked objects so the next Update can spawn from every queue, and stores the
	/// parent that spawned objects attach to. Queued entries are kept. Returns this so the call can
	/// be chained.
	/// </summary>
	public NotificationManager Init( GameObject parent )
	{
		m_curEffect = null;
		
		m_curMultiEffect = null;

		m_curSecondsAddedEffect = null;
		
		m_parent = parent;


		return this;
	}
	
	/// <summary>
	/// Unlike the other Add methods, this one takes hold time before disappear time. The arguments
	/// below are passed by name back into constructor order.
	/// </summary>
	public void AddImageNotification(Vector2 position, Vector2 size, string imageName, float appearTime, float holdTime, float disappearTime, string effectName)
	{
		m_notifQueue.Enqueue(new Notification(position, size, imageName, appearTime, disappearTime, holdTime, effectName, string.Empty, NotificationType.Image ) );	
	}

	public void AddImageNotificationDirect(Vector2 position, Vector2 size, string imageName, float appearTime, float disappearTime, float holdTime, string effectName)
	{
		Notification notificationData = new Notification(position, size, imageName, appearTime, disappearTime, holdTime, effectName, string.Empty, NotificationType.Image ) ;
	}

	/// <summary>
	/// Banners share the main queue with plain images and wait behind them.
	/// </summary>
	public void AddImageNotificationBanner(Vector2 position, Vector2 size, string imageName, float appearTime, float disappearTime, float holdTime, string effectName)
	{
		m_notifQueue.Enqueue(new Notification(position, size, imageName, appearTime, disappearTime, holdTime, effectName, string.Empty, NotificationType.ImageBanner ) );	
	}
	
	public void AddImageMultiNotification(Vector2 position, Vector2 size, string imageName, float appearTime, float disappearTime, float holdTime, string effectName)
	{	
		m_notifMultiQueue.Enqueue( new Notification(position, size, imageName, appearTime, disappearTime, holdTime, effectName, string.Empty, NotificationType.Image ) );
	}
	
	public void AddTextNotification(Vector2 position, Vector2 size, float appearTime, float disappearTime, float holdTime, 
	                                string effectName, string textMessage, NotificationType type)
	{
		m_notifQueue.Enqueue(new Notification(position, size, string.Empty, appearTime, disappearTime, holdTime, effectName, textMessage, type ) );	
	}
	
	/// <summary>
	/// The type is fixed to TextInGame, but this queue's path never reads it.
	/// </summary>
	public void AddSecondsAddedNotification(Vector2 position, Vector2 size, float appearTime, float disappearTime, float holdTime, 
	                                string effectName, string textMessage)
	{
		m_notifSecondsAdded.Enqueue(new Notification(position, size, string.Empty, appearTime, disappearTime, holdTime, effectName, textMessage, NotificationType.TextInGame ) );	
	}

	/// <summary>
	/// Sends one dequeued entry to the builder for its type and attaches the result to m_parent.
	/// Update keeps the returned object to hold back the rest of the queue.
	/// </summary>
	GameObject CreateNotification(Notification notificationData)
	{
		GameObject returnEffect = null;
		
		switch(notificationData.notifType)
		{
		case NotificationType.TextInGame:
			returnEffect = CreateTextNotification(notificationData);	
			break;
			
		case NotificationType.Image:
			returnEffect = CreateImageNotification(notificationData);	
			break;
			
		case NotificationType.TextMenu:
			returnEffect = CreateTextMenuNotification(notificationData);	
			break;

		case NotificationType.ImageBanner:
			returnEffect = CreateImageBanner(notificationData);	
			break;
		}

		returnEffect.transform.parent = m_parent.transform;

		return returnEffect;
	}
	
	/// <summary>
	/// Needs ShinningOnce.Init to have created a child named MainTexture with a GUITexture, because
	/// Find and GetComponent are chained with no check.
	/// </summary>
	GameObject CreateImageNotification(Notification notificationData)
	{
		GameObject imageNotificationGO = new GameObject();
		imageNotificationGO.transform.parent = m_parent.transform;

		imageNotificationGO.name = "ImageNotification";
		

		ShinningOnce tweenner = imageNotificationGO.AddComponent<ShinningOnce>();

		tweenner.Init(notificationData.size, notificationData.effectName, notificationData.imageName, notificationData.appearTime, notificationData.disappearTime, notificationData.holdTime);
		
		imageNotificationGO.transform.parent = m_parent.transform;
		
		imageNotificationGO.transform.position = Utils.GetFixedPosition(notificationData.position.x, notificationData.position.y, -15.0f);
		
		// Scale is set to zero after Init has run, so any scale Init set is overwritten.
		imageNotificationGO.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		
		GUITexture imageTexture = imageNotificationGO.transform.Find("MainTexture").GetComponent<GUITexture>(); 
		
		imageNotificationGO.transform.Find("MainTexture").transform.localPosition = new Vector3(0.0f,0.0f, 12.0f);
		
		Vector2 adaptedPosSize;
				
		if(Blackboard.ratioAdaptedToWidth)
		{
			adaptedPosSize = Utils.AdaptImageBasedOnWidth( new Rect((float)notificationData.position.x, (float)notificationData.position.y, notificationData.size.x, notificationData.size.y ) );

		}
		else
		{
			adaptedPosSize = Utils.AdaptImageBasedOnWidth( new Rect((float)notificationData.position.x, (float)notificationData.position.y, notificationData.size.x, notificationData.size.y ) );
		}
		
		
		// The inset starts from the fixed size, so its x and y come from GetFixedSize. Only the
		// width and height are then replaced with the adapted values.
		imageTexture.pixelInset = Utils.GetFixedSize(notificationData.size.x, notificationData.size.y );
		
		Rect aux = imageTexture.pixelInset;
		
		aux.width = adaptedPosSize.x;
		aux.height = (float) (adaptedPosSize.y);	

		imageTexture.pixelInset = aux;

		// Replaces the placeholder name set earlier with the effect name.
		imageNotificationGO.name = notificationData.effectName;

		// The sound plays when the entry is spawned, not when it was queued.
		PlaySoundEffect(notificationData.effectName);
		
		return imageNotificationGO;
	}
	
	/// <summary>
	/// Follows the same steps as CreateImageNotification; only the type that routes here differs.
	/// </summary>
	GameObject CreateImageBanner(Notification notificationData)
	{
		GameObject imageNotificationGO = new GameObject();
		imageNotificationGO.transform.parent = m_parent.transform;

		imageNotificationGO.name = "ImageNotification";
		

		ShinningOnce tweenner = imageNotificationGO.AddComponent<ShinningOnce>();

		tweenner.Init(notificationData.size, notificationData.effectName, notificationData.imageName, notificationData.appearTime, notificationData.disappearTime, notificationData.holdTime);
		
		imageNotificationGO.transform.parent = m_parent.transform;
		
		imageNotificationGO.transform.position = Utils.GetFixedPosition(notificationData.position.x, notificationData.position.y, -15.0f);
		
		imageNotificationGO.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		
		GUITexture imageTexture = imageNotificationGO.transform.Find("MainTexture").GetComponent<GUITexture>(); 
		
		imageNotificationGO.transform.Find("MainTexture").transform.localPosition = new Vector3(0.0f,0.0f, 12.0f);
		
		Vector2 adaptedPosSize;
				
		if(Blackboard.ratioAdaptedToWidth)
		{
			adaptedPosSize = Utils.AdaptImageBasedOnWidth( new Rect((float)notificationData.position.x, (float)notificationData.position.y, notificationData.size.x, notificationData.size.y ) );

		}
		else
		{
			adaptedPosSize = Utils.AdaptImageBasedOnWidth( new Rect((float)notificationData.position.x, (float)notificationData.position.y, notificationData.size.x, notificationData.size.y ) );
		}
		
		
		imageTexture.pixelInset = Utils.GetFixedSize(notificationData.size.x, notificationData.size.y );
		
		Rect aux = imageTexture.pixelInset;
		
		aux.width = adaptedPosSize.x;
		aux.height = (float) (adaptedPosSize.y);	

		imageTexture.pixelInset = aux;

		imageNotificationGO.name = notificationData.effectName;

		PlaySoundEffect(notificationData.effectName);
		
		return imageNotificationGO;
	}
	
	/// <summary>
	/// Builds two ShinningText objects with the same text and timing. The first is black in a
	/// 640x90 rect at y 622, and the second is green with its rect shifted by 2 in x and y, to (-2,
	/// 620). Only the first is returned, so the queue is freed when it goes, whatever happens to
	/// the second.
	/// </summary>
	GameObject CreateTextNotification(Notification notificationData)
	{
		GameObject textNotificationGO = new GameObject();
		textNotificationGO.transform.parent = m_parent.transform;
		
		GameObject textShadowNotificationGO = new GameObject();
		textShadowNotificationGO.transform.parent = m_parent.transform;
		
		Rect textNotificationRect = new Rect();
		textNotificationRect.x = 0.0f;
		textNotificationRect.y = 622.0f;
		textNotificationRect.width = 640.0f;
		textNotificationRect.height = 90.0f;
		
		ShinningText tweennerText = textNotificationGO.AddComponent<ShinningText>();
		tweennerText.Init(textNotificationRect, notificationData.textMessage, notificationData.appearTime, notificationData.disappearTime, 
		                  notificationData.holdTime, Color.black, Color.black, TextElement.FontSize.Ingame ); 
		
		textNotificationRect.x -= 2.0f;
		textNotificationRect.y -= 2.0f;
		
		ShinningText tweennerTextShadow = textShadowNotificationGO.AddComponent<ShinningText>();
		tweennerTextShadow.Init(textNotificationRect, notificationData.textMessage, notificationData.appearTime, 
		                        notificationData.disappearTime, notificationData.holdTime, 
		                        Color.green, Color.black, TextElement.FontSize.Ingame ); 

		textNotificationGO.name = "ShootTextFeedback";
		textShadowNotificationGO.name = "ShootTextFeedbackShadow";
		
		return textNotificationGO;
	}
	
	/// <summary>
	/// Creates a single white text at y 468 in the Medium font. Needs ShinningText to have created
	/// a child named text.
	/// </summary>
	GameObject CreateTextMenuNotification(Notification notificationData)
	{
		GameObject textNotificationGO = new GameObject();
		textNotificationGO.transform.parent = m_parent.transform;
		
		Rect textNotificationRect = new Rect();
		textNotificationRect.x = 0.0f;
		textNotificationRect.y = 468.0f;
		textNotificationRect.width = 640.0f;
		textNotificationRect.height = 90.0f;
		
		ShinningText tweennerText = textNotificationGO.AddComponent<ShinningText>();
		tweennerText.Init(textNotificationRect, notificationData.textMessage, notificationData.appearTime, notificationData.disappearTime, 
		                  notificationData.holdTime, Color.white, Color.black, TextElement.FontSize.Medium  ); 
		
		textNotificationGO.transform.Find("text").transform.localPosition = new Vector3(0.0f, 0.0f, 20.0f);
		// Removes the shadow child if ShinningText made one. DestroyImmediate removes it at once
		// rather than at the end of the frame.
		if((bool)textNotificationGO.transform.FindChild("Shadow_text"))
		{
			DestroyImmediate(textNotificationGO.transform.Find("Shadow_text").gameObject);
		}
		
		
		
		textNotificationGO.transform.parent = m_parent.transform;
		textNotificationGO.name = "ShootTextFeedback";

		return textNotificationGO;
	}
	
	/// <summary>
	/// Shows a fixed localized message straight away, outside every queue and untracked, so it can
	/// overlap any notification. Timings are 0.2 appear, 0.4 disappear and 1.2 hold.
	/// </summary>
	public void ShowOnFireMessage()
	{
		GameObject textNotificationGO = new GameObject();
		GameObject textShadowNotificationGO = new GameObject();
		textNotificationGO.transform.parent = m_parent.transform;
		textShadowNotificationGO.transform.parent = m_parent.transform;
		
		Rect textNotificationRect = new Rect();
		textNotificationRect.x = 0.0f;
		textNotificationRect.y = 200;
		textNotificationRect.width = 640.0f;
		textNotificationRect.height = 90.0f;
		
		
		ShinningText tweennerText = textNotificationGO.AddComponent<ShinningText>();
		tweennerText.Init(textNotificationRect, LocalizationManager.GetTextById(122), 0.2f, 0.4f, 1.2f, 
		                  Color.black, Color.black, TextElement.FontSize.Ingame ); 
		
		textNotificationRect.x -= 2.0f;
		textNotificationRect.y -= 2.0f;
		
		
		ShinningText tweennerTextShadow = textShadowNotificationGO.AddComponent<ShinningText>();
		tweennerTextShadow.Init(textNotificationRect, LocalizationManager.GetTextById(122), 0.2f, 
		                        0.4f, 1.2f, Blackboard.colorOrangeInGame, Color.white, TextElement.FontSize.Ingame ); 

		textNotificationGO.name = "OnFireTextFeedback";
		textShadowNotificationGO.name = "OnFireTextFeedbackShadow";
	}
	
	/// <summary>
	/// Places the text in a 200-wide rect at x 475, y 145, with the green copy at (473, 143). Only
	/// the first object is returned for tracking.
	/// </summary>
	GameObject CreateSecondsAddedNotification(Notification notificationData)
	{
		GameObject textNotificationGO = new GameObject();
		GameObject textShadowNotificationGO = new GameObject();
		textNotificationGO.transform.parent = m_parent.transform;
		textShadowNotificationGO.transform.parent = m_parent.transform;
		
		Rect textNotificationRect = new Rect();
		textNotificationRect.x = 475.0f;
		textNotificationRect.y = 145.0f;
		textNotificationRect.width = 200.0f;
		textNotificationRect.height = 90.0f;
		
		
		ShinningText tweennerText = textNotificationGO.AddComponent<ShinningText>();
		tweennerText.Init(textNotificationRect, notificationData.textMessage, notificationData.appearTime, notificationData.disappearTime, 
		                  notificationData.holdTime, Color.black, Color.white, TextElement.FontSize.Medium ); 
		
		textNotificationRect.x -= 2.0f;
		textNotificationRect.y -= 2.0f;
		
		
		ShinningText tweennerTextShadow = textShadowNotificationGO.AddComponent<ShinningText>();
		tweennerTextShadow.Init(textNotificationRect, notificationData.textMessage, notificationData.appearTime, 
		                        notificationData.disappearTime, notificationData.holdTime, Blackboard.colorGreenIngame, Color.white, TextElement.FontSize.Medium ); 

		textNotificationGO.name = "AddSecondsFeedback";
		textShadowNotificationGO.name = "AddSecondsFeedbackShadow";

		return textNotificationGO;
	}
	
	/// <summary>
	/// GoEffect, TimeOutEffect and WTFEffect share the rack bonus sound. Any other name, including
	/// an empty one, plays nothing.
	/// </summary>
	void PlaySoundEffect(string effectName)
	{
		switch(effectName)
		{
		case "MultiplierEffect": SoundManager.PlayMultiplierEffect(); break;
		case "RackBonusEffect" : SoundManager.PlayRackBonusEffect(); break;
		case "GoEffect" : SoundManager.PlayRackBonusEffect(); break;
		case "TimeOutEffect" : SoundManager.PlayRackBonusEffect(); break;
		case "WTFEffect" : SoundManager.PlayRackBonusEffect(); break;
		}	
	}

	/// <summary>
	/// Spawns at most one object per queue per frame. The ! tests use Unity's object truth check,
	/// so a destroyed object counts as absent and frees its queue.
	/// </summary>
	void Update()
	{
		// With no parent, all pending entries are dropped.
		if( !m_parent )
		{
			m_notifQueue.Clear();
			m_notifMultiQueue.Clear();
			m_notifSecondsAdded.Clear();
		}
		if( !m_curEffect && m_notifQueue.Count > 0 )
		{	
			m_curEffect = CreateNotification( m_notifQueue.Dequeue() );
		}
		
		if( !m_curMultiEffect && m_notifMultiQueue.Count > 0)
		{	
			
			m_curMultiEffect = CreateNotification( m_notifMultiQueue.Dequeue() );
		}

		if( !m_curSecondsAddedEffect && m_notifSecondsAdded.Count > 0)
		{	
			
			m_curSecondsAddedEffect = CreateSecondsAddedNotification( m_notifSecondsAdded.Dequeue() );
		}
	}

	/// <summary>
	/// Compares using Unity's overloaded ==, so a destroyed object reads as inactive. Only the main
	/// queue's object is checked.
	/// </summary>
	public bool GetCurEffectActive()
	{
		if( m_curEffect == null )
		{
			return false;	
		}
		else
		{
			return true;
		}
	}
	
}

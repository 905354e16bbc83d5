using System.Collections.Generic;
using UnityEngine;

public class IOSLocalNotifManager : MonoBehaviour
{
	private static IOSLocalNotifManager instance = null;

	public static IOSLocalNotifManager Instance { get { return instance; } }

	public List<notifMessage> messages = new List<notifMessage>();

	public class notifMessage
	{
		private string _message = string.Empty;
		private int _delayInSeconds = 100000;

		public notifMessage(int __delayInSeconds, string __message)
		{
			_message = __message;
			_delayInSeconds = __delayInSeconds;
		}

		public string message
		{
			get
			{
				return _message;
			}

			set
			{
				_message = value;
			}
		}

		public int delayInSeconds
		{
			get
			{
				return _delayInSeconds;
			}

			set
			{
				_delayInSeconds = value;
			}
		}
	}

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(this);
			Destroy(gameObject);
			return;
		}

		instance = this;

		DontDestroyOnLoad(this);

#if !UNITY_IOS
		UnityEngine.Object.Destroy(this.gameObject);
#endif
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)
		{
			createNotifs();
		}
	}

	public void addNotif(int delayInSeconds, string messageInEnglish)
	{
		messages.Add(new notifMessage(delayInSeconds, messageInEnglish));
	}

	public void clearMessageList()
	{
		if (messages != null)
		{
			if (messages.Count > 0)
			{
				messages.Clear();
			}
		}
		else
		{
			messages = new List<notifMessage>();
		}
	}

	public void createNotifs()
	{
		if (messages.Count == 0)
		{
			return;
		}
	}
}

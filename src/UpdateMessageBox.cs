/*
 * Shows the shared message box prefab through the update UI manager and maps its buttons to a
 * MessageBoxResult that is passed to a callback. Pop wraps Show as an iterator that waits frame by
 * frame until the box closes, and leaves the choice in an optional result holder.
 */
using System;
using System.Collections;
using UnityEngine;

public class UpdateMessageBox : MonoBehaviour
{
	public static UIPanelMessageBoxDefault Show(string message)
	{
		return UpdateMessageBox.Show(message, UpdateMessageBox.MessageBoxType.OK);
	}

	public static UIPanelMessageBoxDefault Show(string message, UpdateMessageBox.MessageBoxType type)
	{
		return UpdateMessageBox.Show(message, type, null);
	}

	public static UIPanelMessageBoxDefault Show(string message, UpdateMessageBox.MessageBoxType type, Action<UpdateMessageBox.MessageBoxResult> callback)
	{
		string name = "MessageBox/MB_DEFAULT";
		UIPanelMessageBoxDefault component = ECUpdateUIManagerInstance.Value.CreateDialog<UIPanelMessageBoxDefault>(name);
		switch (type)
		{
		case UpdateMessageBox.MessageBoxType.OK:
			// If the box could not be created, the callback runs at once with the affirmative
			// result. That result is OK here, YES for YES_NO and OK for OK_CANCEL.
			if (component == null)
			{
				if (callback != null)
				{
					callback(UpdateMessageBox.MessageBoxResult.OK);
				}
			}
			else
			{
				component.EnabelYes();
				if (callback != null)
				{
					component.SetYesHandle(delegate()
					{
						callback(UpdateMessageBox.MessageBoxResult.OK);
					});
				}
			}
			break;
		case UpdateMessageBox.MessageBoxType.YES_NO:
			if (component == null)
			{
				if (callback != null)
				{
					callback(UpdateMessageBox.MessageBoxResult.YES);
				}
			}
			else
			{
				component.EnabelYesNO();
				if (callback != null)
				{
					component.SetYesHandle(delegate()
					{
						callback(UpdateMessageBox.MessageBoxResult.YES);
					});
					component.SetNoHandle(delegate()
					{
						callback(UpdateMessageBox.MessageBoxResult.NO);
					});
				}
			}
			break;
		case UpdateMessageBox.MessageBoxType.OK_CANCEL:
			if (component == null)
			{
				if (callback != null)
				{
					callback(UpdateMessageBox.MessageBoxResult.OK);
				}
			}
			else
			{
				component.EnableYesCancle();
				if (callback != null)
				{
					component.SetYesHandle(delegate()
					{
						callback(UpdateMessageBox.MessageBoxResult.OK);
					});
					// CANCEL is delivered through the panel's No handler.
					component.SetNoHandle(delegate()
					{
						callback(UpdateMessageBox.MessageBoxResult.CANCEL);
					});
				}
			}
			break;
		}
		// A None type turns on no button group but still shows the box.
		if (component != null)
		{
			component.HintLabel.supportEncoding = true;
			component.HintLabel.text = message;
			component.gameObject.SetActive(true);
		}
		return component;
	}

	public static IEnumerable Pop(string message, UpdateMessageBox.MessageBoxType type)
	{
		return UpdateMessageBox.Pop(message, type, null);
	}

	public static IEnumerable Pop(string message, UpdateMessageBox.MessageBoxType type, CReturnTuple<UpdateMessageBox.MessageBoxResult> result)
	{
		// Because this is an iterator, none of it runs until enumeration starts. The result is
		// reset to None, so a box closed without a handled button leaves None.
		if (result != null)
		{
			result.value_0 = UpdateMessageBox.MessageBoxResult.None;
		}
		UIPanelMessageBoxDefault dialog = UpdateMessageBox.Show(message, type, delegate(UpdateMessageBox.MessageBoxResult ret)
		{
			if (result != null)
			{
				result.value_0 = ret;
			}
		});
		if (dialog != null)
		{
			GameObject gameObject = dialog.gameObject;
			// A destroyed object tests false in Unity, so the loop ends once the panel is
			// destroyed or deactivated. It yields one null per step until then.
			while (gameObject && gameObject.activeSelf)
			{
				yield return null;
			}
		}
		yield break;
	}

	public enum MessageBoxResult
	{
		None,
		OK,
		YES,
		NO,
		CANCEL
	}

	public enum MessageBoxType
	{
		None,
		OK,
		YES_NO,
		OK_CANCEL
	}
}

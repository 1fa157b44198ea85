/*
 * Fetches mail and notifies listeners. The response handler parses a list of mails, appends it to
 * the saved network data and raises mailEvent with success; on failure it raises mailEvent with
 * error. Subscribers attach through mailEvent and receive only the result code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class MailGlobal
{
    public static readonly MailGlobal Instance = new MailGlobal();

    private MailGlobal() { }

    private System.Action<httpReponceCode> ji;

    /// <summary>
    /// MethodImplOptions.Synchronized locks the instance during add and remove, so concurrent
    /// subscriptions do not lose handlers.
    /// </summary>
    public event System.Action<httpReponceCode> mailEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add { ji += value; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove { ji -= value; }
    }

    public void Net_get_mail()
    {
        Debug.Log("Start Net_get_mail");
    }

    private void Mail_callback(httpReponceCode code, string obj)
    {
        if (code == httpReponceCode.success)

        {
            NetDataSave tSave = Save.GetNetData();
            Message<List<MailGetResponce>> tMail = JsonManager.StringToObject<Message<List<MailGetResponce>>>(obj);
            List<MailGetResponce> tMailList = tMail.data;
            tSave.Add_mail_list(tMailList);
            Debug.Log("mail_success");
            TriggerEvent(httpReponceCode.success);
        }
        else
        {
            Debug.Log("mailfailllllllllll");
            TriggerEvent(httpReponceCode.error);
        }
    }

    private void TriggerEvent(httpReponceCode code)
    {
        // The null check means nothing is raised when no handler is attached.
        if (ji != null)
        {
            ji(code);
        }
    }
}

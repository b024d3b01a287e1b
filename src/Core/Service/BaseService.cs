/*
 * Gives each service two events and a method to raise each one. The first event carries an event
 * code, data, sender and arguments, and the second also carries login fields. Raising an event
 * with no subscriber does nothing, and subscribers run synchronously on the caller's thread.
 */
using System;

namespace AlneVel.Core.Service
{
    public class BaseService
    {
        public delegate void OnClickMouseDelegate(string eventCode, object data, object sender, EventArgs e);
        public event OnClickMouseDelegate OnClickMouse = null;
        public void OnClickMouseInvoke(string eventCode, object data, object sender, EventArgs e)
        {
            if (OnClickMouse != null)
            {
                OnClickMouse(eventCode, data, sender, e);
            }
        }

        public delegate void OnClickMouseDelegateForLogin(string eventCode, object data, object sender, EventArgs e, string username, string password, string command, string tornetixCode);
        public event OnClickMouseDelegateForLogin OnClickMouseForLogin = null;
        public void OnClickMouseInvokeForLogin(string eventCode, object data, object sender, EventArgs e, string username, string password, string command, string tornetixCode)
        {
            if (OnClickMouseForLogin != null)
            {
                OnClickMouseForLogin(eventCode, data, sender, e, username, password, command, tornetixCode);
            }
        }

    }
}

/*
 * A process-wide message hub. Register stores a recipient, a token and a delegate; Send finds
 * every delegate of that token and type and calls it synchronously on the sending thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AppHelper
{
    /// <summary>
    /// Messages between screens: a recipient registers a handler under a token, Send hands a
    /// message to every handler of that token and message type.
    /// </summary>
    public class Messenger
    {
        public static Messenger Default { get; } = new Messenger();

        /// <summary>
        /// Entries are kept in registration order, which is also delivery order; the list itself is
        /// the lock object for every access.
        /// </summary>
        private readonly List<(object Recipient, string Token, Delegate Action)> registrations = new List<(object, string, Delegate)>();

        public void Register<T>(object recipient, string token, Action<T> action) => Add(recipient, token, action);

        public void Register<T1, T2>(object recipient, string token, Action<T1, T2> action) => Add(recipient, token, action);

        public void Send<T>(T message, string token)
        {
            // Only delegates that are Action<T> are called, so a two-argument registration under
            // the same token is skipped.
            foreach (Action<T> action in Handlers(token).OfType<Action<T>>())
                action(message);
        }

        public void Send<T1, T2>(T1 message1, T2 message2, string token)
        {
            foreach (Action<T1, T2> action in Handlers(token).OfType<Action<T1, T2>>())
                action(message1, message2);
        }

        public void UnRegisterAll(object recipient)
        {
            // Recipients are compared by reference, so only the exact object passed to Register is
            // removed.
            lock (registrations) registrations.RemoveAll(r => r.Recipient == recipient);
        }

        public void ClearRecipients()
        {
            lock (registrations) registrations.Clear();
        }

        private void Add(object recipient, string token, Delegate action)
        {
            lock (registrations) registrations.Add((recipient, token, action));
        }

        private List<Delegate> Handlers(string token)
        {
            // Tokens compare ordinally, and a null token matches only null. Send runs the handlers
            // from this snapshot outside the lock, so a handler may register or unregister without
            // deadlock; a handler registered twice gets each message twice.
            lock (registrations) return registrations.Where(r => r.Token == token).Select(r => r.Action).ToList();
        }
    }
}

/*
 * Defines a command record (text to write, text read back, timeout) and a non-generic queue that
 * raises CommandAdded when an item is stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace DordaVik
{
    class cZEUSBCommand
    {
        public string WriteString;
        public string ReadString;
        public int Timeout;
    }


    class cZEUSBCommandQueue : Queue
    {
        public delegate void CommandAddedHandler(); // define the custom event handler
        private CommandAddedHandler CommandAddedEvent;
        public event CommandAddedHandler CommandAdded
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                CommandAddedEvent = (CommandAddedHandler)Delegate.Combine(CommandAddedEvent, value);     //add new Delagate
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                CommandAddedEvent = (CommandAddedHandler)Delegate.Remove(CommandAddedEvent, value);     // delete Delagate
            }
        }

        public override void Enqueue(object obj)
        {
            // Only an empty queue accepts the object, and otherwise the call does nothing, so
            // through this override the queue holds at most one item. Handlers run synchronously
            // right after the add.
            if (this.Count == 0)
            {
                base.Enqueue(obj);
                CommandAddedEvent.Invoke();
            }
        }
    }
}

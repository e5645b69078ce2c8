/*
 * Lets a non-generic Queue find the first item from head to tail that matches a predicate, without
 * removing it.
 */
using System;
using System.Collections;

namespace uPLibrary.Networking.M2Mqtt
{
    internal static class QueueExtension
    {
        internal delegate bool QueuePredicate(Object item);

        internal static object Get(this Queue queue, QueuePredicate predicate)
        {
            foreach (object item in queue)
            {
                if (predicate(item))
                    return item;
            }

            // Reached when nothing matches or the queue is empty.
            return null;
        }
    }
}

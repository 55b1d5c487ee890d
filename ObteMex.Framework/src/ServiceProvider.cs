/*
 * Stores service objects by type in two tables under one lock: add-in wide services and services
 * for the current action. Lookups try the action table first, so one type can have a temporary
 * per-action object over a lasting default.
 */
using System;
using System.Collections.Generic;

namespace ObteMex.Framework
{
    /// <summary>
    /// Holds one service per type. Services registered for an action shadow the add-in wide service
    /// of the same type until ReleaseActionServices drops them.
    /// </summary>
    public static class ServiceProvider
    {
        private static readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();
        private static readonly Dictionary<Type, object> ActionServices = new Dictionary<Type, object>();
        private static readonly object SyncRoot = new object();

        public static void RegisterService(Type type, object service, bool actionService)
        {
            // Registering a type again replaces the earlier object in the chosen table only; the
            // other table keeps its entry.
            lock (SyncRoot)
            {
                (actionService ? ActionServices : Services)[type] = service;
            }
        }

        public static T GetService<T>()
        {
            lock (SyncRoot)
            {
                object service;
                // The object is not checked when it is registered, so one registered under
                // typeof(T) that is not a T throws InvalidCastException on the cast below.
                if (ActionServices.TryGetValue(typeof(T), out service) || Services.TryGetValue(typeof(T), out service))
                {
                    return (T)service;
                }

                // A type found in neither table gives null for reference types and zero for value
                // types, with no exception.
                return default(T);
            }
        }

        public static void ReleaseActionServices()
        {
            lock (SyncRoot)
            {
                ActionServices.Clear();
            }
        }
    }
}

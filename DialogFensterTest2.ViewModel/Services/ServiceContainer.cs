using System;
using System.Collections.Generic;

namespace DialogFensterTest2.ViewModel.Services
{
    /// <summary>
    /// Hält die Dienste (z.B. Fensterdienste), welche die App registriert und die ViewModels abrufen
    /// </summary>
    public class ServiceContainer
    {
        public static readonly ServiceContainer Instance = new ServiceContainer();

        private readonly Dictionary<Type, object> _Services = new Dictionary<Type, object>();

        public void AddService<T>(T service)
        {
            _Services[typeof(T)] = service;
        }

        public static T GetService<T>()
        {
            object service;
            Instance._Services.TryGetValue(typeof(T), out service);
            return (T)service;
        }
    }
}

// Stand-in for StrangeIoC: a context with injection and mediation binders, views that register
// with it, mediators, [Inject] and signals.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using strange.extensions.context.impl;

[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute { }

namespace strange.extensions.context.impl
{
    /// <summary>The scene object that starts a context; a subclass makes it in Awake.</summary>
    public class ContextView : MonoBehaviour
    {
        public MVCSContext context;

        protected virtual void OnDestroy()
        {
            if (MVCSContext.firstContext == context) MVCSContext.firstContext = null;
        }
    }

    public class MVCSContext
    {
        public static MVCSContext firstContext;
        public readonly InjectionBinder injectionBinder = new InjectionBinder();
        public readonly MediationBinder mediationBinder = new MediationBinder();

        public MVCSContext(ContextView view)
        {
            view.context = this;
            if (firstContext == null) firstContext = this;
            mapBindings();
        }

        protected virtual void mapBindings() { }

        /// <summary>Fills the [Inject] properties of target: the view itself, else a binding.</summary>
        internal void Inject(object target, mediation.impl.View view)
        {
            foreach (var property in target.GetType().GetProperties().Where(p => p.IsDefined(typeof(InjectAttribute), true)))
            {
                if (property.PropertyType.IsInstanceOfType(view)) property.SetValue(target, view);
                else if (injectionBinder.bindings.TryGetValue(property.PropertyType, out var binding))
                    property.SetValue(target, binding.value ?? Activator.CreateInstance(binding.type));
            }
        }
    }

    public class InjectionBinding
    {
        internal Type type;
        internal object value;

        public InjectionBinding ToSingleton()
        {
            value = Activator.CreateInstance(type);
            return this;
        }
    }

    public class InjectionBinder
    {
        internal readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();

        public InjectionBinding Bind<T>()
        {
            return bindings[typeof(T)] = new InjectionBinding { type = typeof(T) };
        }
    }

    public class MediationBinding
    {
        internal readonly List<Type> mediators = new List<Type>();

        public MediationBinding To<M>() where M : mediation.impl.Mediator
        {
            mediators.Add(typeof(M));
            return this;
        }
    }

    public class MediationBinder
    {
        internal readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();

        public MediationBinding Bind<V>() where V : mediation.impl.View
        {
            return bindings[typeof(V)] = new MediationBinding();
        }
    }
}

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour
    {
        private readonly List<Mediator> mediators = new List<Mediator>();

        /// <summary>Registers with the context: injects this view, then makes its mediators.</summary>
        protected virtual void Awake()
        {
            // A view here always registers with the first context made; StrangeIoC first looks up
            // the view's parents for a ContextView and falls back to the first context only when
            // none is found.
            var context = MVCSContext.firstContext;
            if (context == null) return;
            context.Inject(this, this);
            if (!context.mediationBinder.bindings.TryGetValue(GetType(), out var binding)) return;
            foreach (var type in binding.mediators)
            {
                var mediator = (Mediator)Activator.CreateInstance(type);
                context.Inject(mediator, this);
                mediators.Add(mediator);
                mediator.OnRegister();
            }
        }

        protected virtual void OnDestroy()
        {
            foreach (var mediator in mediators) mediator.OnRemove();
        }
    }

    /// <summary>
    /// A plain object here, made by the view and kept in its list; in StrangeIoC a mediator is a
    /// MonoBehaviour added to the view's GameObject.
    /// </summary>
    public class Mediator
    {
        public virtual void OnRegister() { }
        public virtual void OnRemove() { }
    }
}

namespace strange.extensions.signal.impl
{
    public class Signal
    {
        private Action listeners;
        public void AddListener(Action callback) { listeners += callback; }
        public void RemoveListener(Action callback) { listeners -= callback; }
        public void Dispatch() { listeners?.Invoke(); }
    }

    public class Signal<T>
    {
        private Action<T> listeners;
        public void AddListener(Action<T> callback) { listeners += callback; }
        public void RemoveListener(Action<T> callback) { listeners -= callback; }
        public void Dispatch(T type1) { listeners?.Invoke(type1); }
    }
}

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Svelto.IoC
{
	public class Container : IContainer
	{
		public Container()
		{
			_bindings[typeof(IContainer)] = new SingleBinding(this, this);
			_injected.AddOrUpdate(this, null);
		}

		public IBinder<TContractor> Bind<TContractor>() where TContractor : class
		{
			return new Binder<TContractor>(this);
		}

		public void BindSelf<TContractor>() where TContractor : class
		{
			Register(typeof(TContractor), new SingleBinding(this, typeof(TContractor)));
		}

		public TContractor Build<TContractor>() where TContractor : class
		{
			return Resolve(typeof(TContractor)) as TContractor;
		}

		public TContractor Inject<TContractor>(TContractor instance)
		{
			if (instance != null)
			{
				_injected.AddOrUpdate(instance, null);
				InjectProperties(instance);
			}

			return instance;
		}

		internal void Register(Type contract, IBinding binding)
		{
			_bindings[contract] = binding;
		}

		internal object BuildSingle(Type type)
		{
			object instance;
			if (_singles.TryGetValue(type, out instance))
				return instance;

			instance = Create(type);
			_singles[type] = instance;
			InjectBuilt(instance);

			return instance;
		}

		internal void InjectOnce(object instance)
		{
			object injected;
			if (_injected.TryGetValue(instance, out injected))
				return;

			InjectBuilt(instance);
		}

		internal void InjectBuilt(object instance)
		{
			_injected.AddOrUpdate(instance, null);
			InjectProperties(instance);
			OnInstanceBuilt(instance);
		}

		protected virtual void OnInstanceBuilt(object instance)
		{
		}

		object Resolve(Type type)
		{
			IBinding binding;
			if (_bindings.TryGetValue(type, out binding))
				return binding.GetInstance();

			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Svelto.DataStructures.WeakReference<>))
			{
				object target = Resolve(type.GetGenericArguments()[0]);
				if (target == null)
					return null;

				return Activator.CreateInstance(type, target);
			}

			if (type.IsInterface || type.IsAbstract || type.IsValueType || type == typeof(string) ||
				type.ContainsGenericParameters || type.IsArray || typeof(Delegate).IsAssignableFrom(type) ||
				typeof(UnityEngine.Object).IsAssignableFrom(type) ||
				type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
				return null;

			object instance = Create(type);
			InjectBuilt(instance);

			return instance;
		}

		static object Create(Type type)
		{
			return Activator.CreateInstance(type, true);
		}

		void InjectProperties(object instance)
		{
			for (Type type = instance.GetType(); type != null && type != typeof(object); type = type.BaseType)
			{
				foreach (PropertyInfo property in type.GetProperties(MEMBERS))
				{
					if (property.IsDefined(typeof(InjectAttribute), true) == false || property.GetIndexParameters().Length > 0)
						continue;

					MethodInfo setter = property.GetSetMethod(true);
					if (setter == null)
						continue;

					object value = Resolve(property.PropertyType);
					if (property.PropertyType.IsInstanceOfType(value))
						setter.Invoke(instance, new[] { value });
				}

				foreach (FieldInfo field in type.GetFields(MEMBERS))
				{
					if (field.IsDefined(typeof(InjectAttribute), true) == false || field.IsInitOnly)
						continue;

					object value = Resolve(field.FieldType);
					if (field.FieldType.IsInstanceOfType(value))
						field.SetValue(instance, value);
				}
			}

			IInjectionListener listener = instance as IInjectionListener;
			if (listener != null)
				listener.OnDependenciesInjected();
		}

		const BindingFlags MEMBERS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		readonly Dictionary<Type, IBinding> _bindings = new Dictionary<Type, IBinding>();
		readonly Dictionary<Type, object> _singles = new Dictionary<Type, object>();
		readonly ConditionalWeakTable<object, object> _injected = new ConditionalWeakTable<object, object>();
	}
}

using System;
using System.Collections.Generic;

namespace Svelto.ServiceLayer
{
	public abstract class ServiceRequestFactory : IServiceRequestFactory
	{
		public TRequest Create<TRequest>()
		{
			return (TRequest)Build(typeof(TRequest));
		}

		public TRequest Create<TRequest, TParameter>(TParameter parameter)
		{
			object request = Build(typeof(TRequest));
			IServiceRequest<TParameter> injectable = request as IServiceRequest<TParameter>;
			if (injectable == null)
			{
				throw new ArgumentException();
			}
			injectable.Inject(parameter);

			return (TRequest)request;
		}

		protected void AddRelation<TRequest, TRequestClass>() where TRequestClass : class
		{
			_requestMap[typeof(TRequest)] = typeof(TRequestClass);
		}

		protected void AddRelation<TRequest, TRequestClass, TParameter>() where TRequestClass : class
		{
			_requestMap[typeof(TRequest)] = typeof(TRequestClass);
		}

		object Build(Type requestType)
		{
			Type requestClass;
			if (!_requestMap.TryGetValue(requestType, out requestClass))
			{
				throw new ArgumentException();
			}

			return Activator.CreateInstance(requestClass, true);
		}

		readonly Dictionary<Type, Type> _requestMap = new Dictionary<Type, Type>();
	}
}

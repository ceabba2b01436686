namespace Svelto.Common
{
}

namespace Svelto.Common.Internal
{
}

namespace Svelto.ECS.Extensions.Unity
{
}

namespace Svelto.ESX
{
}

namespace Svelto.ObjectManagement
{
}

namespace Svelto.ObjectPool
{
}

namespace Svelto.Observer.Experimental
{
}

namespace Svelto.PeersLinker
{
}

namespace Svelto.Pools
{
}

namespace Svelto.Tasks.ExecutionOrder
{
}

namespace Svelto.Utilities
{
}

namespace Svelto.WeakEvents
{
}

using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface StatsRequest2 : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<IntQuad>
{
	void UpdatePrestigeData();
}

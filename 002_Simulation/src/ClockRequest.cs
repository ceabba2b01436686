using Svelto.ServiceLayer;
using System;

internal interface ClockRequest : IServiceRequest, IAnswerOnComplete<DateTime>
{
}

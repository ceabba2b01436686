/*
 * Task-based service request answered with a ClanMemberSnapshot, carrying a settable handled flag.
 */
using System;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface YourClanRequest : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<ClanMemberSnapshot>
{
    Boolean IsHandled();

    void SetHandled(Boolean handled);
}

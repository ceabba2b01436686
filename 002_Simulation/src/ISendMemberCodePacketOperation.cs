using Svelto.ServiceLayer;

internal interface ISendMemberCodePacketOperation : IServiceRequest, IAnswerOnComplete, IServiceRequest<MemberCodePacket>
{
}

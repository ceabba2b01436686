internal interface bco : Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<ControlSettings>, Svelto.ServiceLayer.IServiceRequest<ControlBinding>
{
}

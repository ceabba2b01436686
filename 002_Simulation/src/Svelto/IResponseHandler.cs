public interface IResponseHandler
{
}

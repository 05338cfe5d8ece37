/*
 * Handler type through which TmpController passes each received message to its subscriber.
 */
namespace Garlevik.Tmp.Controller
{
    public delegate void OnMessageArrived(Message msg);
}

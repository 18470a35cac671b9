/*
 * Declares the callback that receives an ApplicationEvent together with its hint object.
 */
namespace Melbelor.ZAF.Base.Service
{
  public delegate void ApplicationEventHandler(ApplicationEvent e, NZCBaseSEventHintBase hint);
}

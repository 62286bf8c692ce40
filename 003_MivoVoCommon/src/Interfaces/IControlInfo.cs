/*
 * Describes a control by its object name, object types, stub and business control type, and raises
 * events when it is updated or closed, passing itself as the sender.
 */
namespace MivoVo.Common.Interfaces
{
    public delegate void ControlInfoClosedHandler(IControlInfo sender);
    public delegate void ControlInfoUpdatedHandler(IControlInfo sender);

    public interface IControlInfo
    {
        event ControlInfoUpdatedHandler ControlInfoUpdated;

        event ControlInfoClosedHandler ControlInfoClosed;

        string ObjectName { get; }

        string ObjectType { get; }

        string TranslatedObjectType { get; }

        string Stub { get; }

        string BusinessControlType { get; }
    }
}

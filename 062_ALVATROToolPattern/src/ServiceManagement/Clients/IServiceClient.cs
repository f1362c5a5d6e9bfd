/*
 * Declares a service client identified only by a Guid.
 */
using System;

namespace ALVATRO.ToolPattern.ServiceManagement.Clients
{
    public interface IServiceClient
    {
        Guid Id { get; }
    }
}

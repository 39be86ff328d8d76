/*
 * Contract for sending a text message to a number, returning an awaitable task.
 */
using System.Threading.Tasks;

namespace WebApplication11.Services
{
    public interface ISmsSender
    {
        Task SendSmsAsync(string number, string message);
    }
}

/*
 * Contract for sending an email with subject and message to an address, asynchronously.
 */
using System.Threading.Tasks;

namespace WebApplication11.Services
{
    public interface IEmailSender
    {
        Task SendEmailAsync(string email, string subject, string message);
    }
}

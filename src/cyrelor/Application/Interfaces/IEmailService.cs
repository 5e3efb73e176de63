namespace cyrelor.Application.Interfaces
{
    /// <summary>
    /// Sends a mail to one recipient.
    /// </summary>
    public interface IEmailService
    {
        Task SendEmailAsync(string to, string subject, string htmlBody);
    }
}

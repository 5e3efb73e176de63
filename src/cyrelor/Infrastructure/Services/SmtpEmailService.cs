using System.Net;
using System.Net.Mail;
using Microsoft.Extensions.Configuration;
using cyrelor.Application.Interfaces;

namespace cyrelor.Infrastructure.Services
{
    /// <summary>
    /// Sends mail over SMTP with the settings of the Smtp section (host, port, sender, SSL flag and
    /// optional credentials).
    /// </summary>
    public class SmtpEmailService : IEmailService
    {
        private readonly IConfiguration _configuration;

        public SmtpEmailService(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public async Task SendEmailAsync(string to, string subject, string htmlBody)
        {
            var settings = _configuration.GetSection("Smtp");
            using var client = new SmtpClient(settings["Host"], settings.GetValue<int>("Port"))
            {
                EnableSsl = settings.GetValue<bool>("EnableSsl")
            };
            if (!string.IsNullOrEmpty(settings["UserName"]))
            {
                client.Credentials = new NetworkCredential(settings["UserName"], settings["Password"]);
            }

            using var message = new MailMessage(settings["From"]!, to, subject, htmlBody) { IsBodyHtml = true };
            await client.SendMailAsync(message);
        }
    }
}

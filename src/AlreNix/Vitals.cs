using System;
using System.Net;
using System.Net.Mail;

namespace AlreNix
{
    class Vitals
    {
        public static void SendMail(string From, string To, string Subject, string Body)
        {
            SmtpClient smtpClient = new SmtpClient(Environment.GetEnvironmentVariable("SMTP_HOST") ?? "smtp.gmail.com", 587);
            smtpClient.EnableSsl = true;
            smtpClient.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
            System.Net.NetworkCredential NetworkCred = new NetworkCredential("sender@mail.example", "SMTP_PASSWORD_PLACEHOLDER");
            smtpClient.Credentials = NetworkCred;
            MailMessage message = new MailMessage(From, To, Subject, Body);
            message.IsBodyHtml = true;
            message.ReplyToList.Add("Support Desk <sender@mail.example>");
            message.Headers.Add("MIME-Version", "1.0");
            smtpClient.SendAsync(message, null);
        }
        public static void SendSyncMail(string From, string To, string Subject, string Body)
        {
            SmtpClient smtpClient = new SmtpClient(Environment.GetEnvironmentVariable("SMTP_HOST") ?? "smtp.gmail.com", 587);
            smtpClient.EnableSsl = true;
            smtpClient.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
            System.Net.NetworkCredential NetworkCred = new NetworkCredential("sender@mail.example", "SMTP_PASSWORD_PLACEHOLDER");
            smtpClient.Credentials = NetworkCred;
            MailMessage message = new MailMessage(From, To, Subject, Body);
            message.IsBodyHtml = true;
            message.ReplyToList.Add("Support Desk <sender@mail.example>");
            message.Headers.Add("MIME-Version", "1.0");
            smtpClient.Send(message);
        }
    }

}

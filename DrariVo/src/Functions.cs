using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Windows;

namespace DrariVo
{
    /// <summary>
    /// The network helpers of the e-mail screen.
    /// </summary>
    internal static class Functions
    {
        internal static bool NetConnection()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// Sends an HTML mail to every recipient (address, display name) through the given SMTP
        /// server, with the files in images attached (null for none); true when it was sent.
        /// </summary>
        internal static bool SendEmailWithImage(string smtpHost, int port, bool useSSL, bool isAuthentication, string fromName, string userName, string password, List<KeyValuePair<string, string>> recipients, string subject, List<string> images, string body)
        {
            try
            {
                using (MailMessage message = new MailMessage())
                using (SmtpClient client = new SmtpClient(smtpHost, port))
                {
                    message.From = new MailAddress(userName, fromName, System.Text.Encoding.UTF8);
                    foreach (KeyValuePair<string, string> recipient in recipients)
                        message.To.Add(new MailAddress(recipient.Key, recipient.Value));
                    message.Subject = subject;
                    message.Body = body;
                    message.IsBodyHtml = true;
                    if (images != null)
                        foreach (string image in images)
                            message.Attachments.Add(new Attachment(image));
                    client.EnableSsl = useSSL;
                    if (isAuthentication)
                        client.Credentials = new NetworkCredential(userName, password);
                    client.Send(message);
                }
                MessageBox.Show("Message Sent");
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in Sending Mail. Error :" + ex.Message);
                return false;
            }
        }
    }
}

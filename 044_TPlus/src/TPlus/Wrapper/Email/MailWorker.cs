/*
 * Sends e-mail over SMTP with MailKit and builds MIME messages with MimeKit. GetEmailObject
 * assembles a multipart/mixed message holding a text body and any existing attachment files.
 * SendEmail opens one connection, logs in when the credential asks for it, sends each message in
 * turn and disconnects. Attachment streams stay open inside a message until
 * DisposeStreamsInMimeMessage releases them. GetSmtpMessageMaxSize probes a server's size limit,
 * and the obsolete Send takes the older System.Web.Mail path configured through CDO fields.
 */
using MailKit;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using MimeKit.Text;
using DradeVik;
using DradeVik.Tplus.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace TPlus.Wrapper.Email
{
    public class MailWorker
    { 
        /// <summary>
        /// Acquires the maximum allowed email message size from the SMTP server.
        /// </summary>
        /// <returns>
        /// <para>
        /// The actual value if SMTP extensions are supported by the server and it reports any specific limit,
        /// otherwise 'null'.
        /// </para>
        /// <para>
        /// The value is 0 if there's no limit specified, otherwise the maximum number of bytes an email message will be accepted by the server.
        /// </para>
        /// </returns>
        public static uint? GetSmtpMessageMaxSize(EmailAccount account)
        {
            // Stays null unless the server advertises the SIZE extension.
            uint? maximumAllowedMessageSize = null;

            using (var client = new MailKit.Net.Smtp.SmtpClient())
            {
                // A server certificate is accepted only when TLS validation reported no policy
                // errors.
                client.ServerCertificateValidationCallback = (s,c,h,e) => e == SslPolicyErrors.None;

                // Connects without logging in, because only the capabilities the server announces
                // after connecting are needed.
                client.Connect(account.MailCredentials.SMTPHost, account.MailCredentials.SMTPPort);

                if (client.Capabilities.HasFlag(SmtpCapabilities.Size))
                {
                    maximumAllowedMessageSize = client.MaxSize;
                }

                // Disconnect(true) sends QUIT to the server before closing the connection.
                client.Disconnect(true);
            }
            return maximumAllowedMessageSize;
        }

        public static void DisposeStreamsInMimeMessage(MimeMessage msg)
        {
            // Each body part that is a MimePart has its content stream disposed; the
            // null-conditional operators skip any other part and parts without content.
            foreach (var bodyMime in msg.BodyParts)
            {
                (bodyMime as MimePart)?.Content?.Stream?.Dispose();
            }
        }


        public static MimeMessage GetEmailObject(string from,
            List<string> toList,
            string subject,
            string bodyText,
            List<string> ccList = null,
            List<string> bccList = null,
            List<string> filePathAttachmentList = null,
            TextFormat textFormat = TextFormat.Text)
        {

            var email = new MimeMessage();
            // Each address is used as both display name and address, so recipients see the raw
            // address as the name.
            email.From.Add(new MailboxAddress(from, from));
            
            // toList must not be null, unlike the optional cc, bcc and attachment lists, which are
            // skipped when null.
            foreach(var to in toList)
            {
                email.To.Add(new MailboxAddress(to, to));
            }

            if(ccList != null)
            {
                foreach (var cc in ccList)
                {
                    email.Cc.Add(new MailboxAddress(cc, cc));
                }
            }

            if(bccList != null)
            {
                foreach (var bcc in bccList)
                {
                    email.Bcc.Add(new MailboxAddress(bcc, bcc));
                }
            }


            email.Subject = subject;

            // textFormat sets the body subtype; for example, TextFormat.Html produces text/html.
            var textPart = new TextPart(textFormat) 
            { 
                Text = bodyText
            };


            // The body is always multipart/mixed, even with no attachments, and the text part
            // always comes first.
            var multipart = new Multipart("mixed");
            multipart.Add(textPart);
            email.Body = multipart;
            if(filePathAttachmentList != null)
            {
                try
                {
                foreach (var filePath in filePathAttachmentList)
                {
                    // Paths that do not exist are skipped without error, so the message may carry
                    // fewer attachments than paths given.
                    if(File.Exists(filePath))
                    {
                        // The media type is derived from the file extension, for example
                        // "application/pdf" for ".pdf".
                        var attachment = new MimePart(ContentType.Parse(MimeTypes.GetMimeType(filePath)))
                        {
                            // File.OpenRead keeps each file open until its stream is disposed, and
                            // from here on the message holds these streams.
                            Content = new MimeContent(File.OpenRead(filePath)),
                            ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
                            ContentTransferEncoding = ContentEncoding.Base64,
                            FileName = Path.GetFileName(filePath),
                        };

                        // @see https://github.com/jstedfast/MimeKit/issues/168
                        foreach (Parameter prm in attachment.ContentType.Parameters)
                            prm.EncodingMethod = ParameterEncodingMethod.Rfc2047;

                        // Like the content type parameters above, the disposition's parameters,
                        // including the file name, are switched to RFC 2047 encoded words instead
                        // of the RFC 2231 form.
                        foreach (Parameter prm in attachment.ContentDisposition.Parameters)
                            prm.EncodingMethod = ParameterEncodingMethod.Rfc2047;

                        multipart.Add(attachment);

                    }
                }
                }
                catch
                {
                    // On any failure, streams already opened for earlier attachments are closed
                    // before the exception is rethrown.
                    DisposeStreamsInMimeMessage(email);
                    throw;
                }
            }
            
            return email;
        }


        public static void SendEmail(EmailAccount sender, List<MimeMessage> emailMessage)
        {

            try
            {
                using (var client = new MailKit.Net.Smtp.SmtpClient())
                {
                    client.ServerCertificateValidationCallback = (s, c, h, e) => e == SslPolicyErrors.None;
                    // Certificate revocation is not checked, so acceptance rests only on the
                    // policy-error result in the callback above.
                    client.CheckCertificateRevocation = false;

                    // UseSSLConnection forces TLS from the first byte. Otherwise Auto chooses
                    // based on the port and whether the server offers STARTTLS.
                    var securityOption = sender.MailCredentials.UseSSLConnection ?
                        SecureSocketOptions.SslOnConnect : SecureSocketOptions.Auto;

                    client.Connect(
                                    sender.MailCredentials.SMTPHost, 
                                    sender.MailCredentials.SMTPPort, 
                                    securityOption
                                    );

                    // The stored password is decrypted only here, just before login. No login
                    // takes place when the type is None, whatever user name is set.
                    if (sender.MailCredentials.AuthenticationType != MailCredential.SMTPAuthenticationType.None)
                    {
                        var cryptdecrypter = new CryptIO("CRYPT_KEY_PLACEHOLDER");
                        client.Authenticate(sender.MailCredentials.UserName, cryptdecrypter.decryptString(sender.MailCredentials.Password));
                    }


                    // All messages share the one connection; an exception on one message stops the
                    // loop, so later messages are not sent.
                    foreach(var message in emailMessage)
                    {
                        client.Send(message);
                    }

                    client.Disconnect(true);
                }
            }
            catch
            {
                // Any exception reaches the caller with its original stack trace.
                throw;
            }
        }


        [Obsolete("use SendEmail")]
        public static void Send(EmailAccount sender, string message, string subject, List<FileInfo> attachments, EmailAddress recipient)
        {

            // System.Web.Mail hands the message to CDO, configured through the fields below; the
            // authentication type is passed as its integer enum value.
            System.Web.Mail.MailMessage mailMSG = new System.Web.Mail.MailMessage();
            mailMSG.From = sender.EmailAddress.ToString();
            mailMSG.To = recipient.ToString();
            mailMSG.Subject = subject;
            mailMSG.Body = message;
            mailMSG.Fields.Add("http://schemas.Microsoft.com/cdo/configuration/sendusing", 2);
            mailMSG.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate", (int) sender.MailCredentials.AuthenticationType);
            mailMSG.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserver", sender.MailCredentials.SMTPHost);
            mailMSG.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserverport", sender.MailCredentials.SMTPPort);  // Port of the SMTP server
            mailMSG.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername", sender.MailCredentials.UserName); //Username to login E-Mail
            if (sender.MailCredentials.AuthenticationType != MailCredential.SMTPAuthenticationType.None)
            {
                CryptIO cryptdecrypter = new CryptIO("CRYPT_KEY_PLACEHOLDER");
                mailMSG.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword", cryptdecrypter.decryptString(sender.MailCredentials.Password)); //Password to login E-mail
            }
            // A proxy is set only when Proxy is non-empty, and the bypass only for the exact
            // "<local>" value that EmailSettings writes.
            if (sender.MailCredentials.Proxy != null && !"".Equals(sender.MailCredentials.Proxy))
            {
                mailMSG.Fields.Add("http://schemas.microsoft.com/cdo/configuration/urlproxyserver", sender.MailCredentials.Proxy);
                if (sender.MailCredentials.BypassProxyOnLocalRequest != null && "<local>".Equals(sender.MailCredentials.BypassProxyOnLocalRequest))
                    mailMSG.Fields.Add("http://schemas.microsoft.com/cdo/configuration/urlproxybypass", "<local>");
            }

            // attachments must not be null; each file is attached by its full path.
            foreach (FileInfo file in attachments)
            {
                System.Web.Mail.MailAttachment attachedFile = new System.Web.Mail.MailAttachment(file.FullName);
                mailMSG.Attachments.Add(attachedFile);
            }

            // Sending mail with the SmtpMail class
            System.Web.Mail.SmtpMail.Send(mailMSG);
        }


    }
}

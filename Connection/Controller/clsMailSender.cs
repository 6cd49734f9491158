/*
 * Builds and sends one email over SMTP by wrapping a MailMessage and an SmtpClient that are both
 * created in the constructor. Callers set the server settings, sender, recipients, subject, body,
 * attachments and alternate views through properties and methods that write straight into those
 * two objects, then call Send. Credentials are attached to the client only when both the user name
 * and the password are non-empty. Send disposes the message and the client, so all setup must
 * happen before it.
 */
using System;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;

namespace Connection.Controller
{
    public class clsMailSender
    {
        private MailMessage mailMain = null;
        private SmtpClient smtpClientMain = null;

        private string strUserName = null;
        private string strPassword = null;

        private AlternateView avMain = null;

        /// <summary>
        /// Defaults are an HTML body, direct network delivery and SSL off. The credential fields
        /// start as empty strings so the setters' Length checks work before both values are given.
        /// </summary>
        public clsMailSender()
        {
            mailMain = new MailMessage();
            smtpClientMain = new SmtpClient();
            mailMain.IsBodyHtml = true;
            strUserName = "";
            strPassword = "";

            smtpClientMain.DeliveryMethod = SmtpDeliveryMethod.Network;
            smtpClientMain.EnableSsl = false;
        }
        public string HostName
        {
            get { return smtpClientMain.Host; }
            set
            {
                smtpClientMain.Host = value;
            }
        }
        public int Port
        {
            get
            {
                return smtpClientMain.Port;
            }
            set
            {
                smtpClientMain.Port = value;
            }
        }
        public System.Net.ServicePoint ServicePoint
        {
            get { return smtpClientMain.ServicePoint; }
        }
        public bool EnableSSL
        {
            get
            {
                return smtpClientMain.EnableSsl;
            }
            set
            {
                smtpClientMain.EnableSsl = value;
            }
        }
        public System.Text.Encoding BodyEncoding
        {
            get
            {
                return mailMain.BodyEncoding;
            }
            set
            {
                mailMain.BodyEncoding = value;
            }
        }
        public System.Text.Encoding SubjectEncoding
        {
            get
            {
                return mailMain.SubjectEncoding;

            }
            set
            {
                mailMain.SubjectEncoding = value;
            }
        }
        public Boolean IsBodyHTML
        {
            get
            {
                return mailMain.IsBodyHtml;
            }
            set
            {
                mailMain.IsBodyHtml = value;
            }
        }
        public string ToAdd
        {
            set
            {
                mailMain.To.Add(value.Replace(";", ","));
            }
        }
        public string AttachmentAdd
        {
            set
            {
                // The value is used as a file name, and each set adds one more attachment.
                mailMain.Attachments.Add(new Attachment(value));
            }
        }
        public MailAddress From
        {
            get
            {
                return mailMain.From;
            }
            set
            {
                mailMain.From = value;
            }

        }
        public string Subject
        {
            get
            {
                return mailMain.Subject;
            }
            set
            {
                mailMain.Subject = value;
            }
        }
        public string Body
        {
            get
            {
                return mailMain.Body;
            }
            set
            {
                mailMain.Body = value;
            }

        }
        public string UserName
        {
            get
            {
                return strUserName;
            }
            set
            {
                // Credentials are built only once both parts are non-empty, so the user name and
                // password may be set in either order. A later empty value leaves the earlier
                // credentials in place. Neither value may be null, since its Length is read.
                strUserName = value;
                if (strPassword.Length > 0 & strUserName.Length > 0)
                {
                    smtpClientMain.Credentials = new System.Net.NetworkCredential(strUserName, strPassword);
                }


            }
        }
        public string Password
        {
            get
            {
                return strPassword;
            }
            set
            {
                strPassword = value;
                if (strPassword.Length > 0 & strUserName.Length > 0)
                {
                    smtpClientMain.Credentials = new System.Net.NetworkCredential(strUserName, strPassword);
                }
            }
        }

        // Add Alternate view 
        public void AlternateViewAdd(string strFilePath, string strMediaTypeName = "text/html")
        {
            // The field keeps only the latest view built here, and the overload below adds the
            // caller's view without storing it.
            avMain = new AlternateView(strFilePath, strMediaTypeName);
            mailMain.AlternateViews.Add(avMain);
        }

        public void AlternateViewAdd(AlternateView avMain)
        {
            mailMain.AlternateViews.Add(avMain);
        }

        //Alternate view 삭제
        public void AlternateViewClear()
        {
            // Each view is disposed before Clear so its resources are released, because Clear only
            // empties the collection.
            foreach (AlternateView avRemoved in mailMain.AlternateViews)
                avRemoved.Dispose();
            mailMain.AlternateViews.Clear();
        }


        //Mail 보내기 
        public void Send()
        {
            // Sends synchronously and blocks the caller until the server answers. Failures are
            // thrown to the caller, not handled here. Once sent, the message and the client are
            // released; attachments and views are released first, which closes their files also
            // under Mono, whose MailMessage.Dispose leaves them open.
            smtpClientMain.Send(mailMain);
            // Because the message and client are disposed here, each instance sends one message,
            // so every property must be set before Send is called.
            mailMain.Attachments.Dispose();
            mailMain.AlternateViews.Dispose();
            mailMain.Dispose();
            smtpClientMain.Dispose();
        }
    }
}

/*
 * Keeps an editable list of numbered application messages and moves it to and from a SharpConfig
 * file. In that file each language is a section named "Language" plus its number, and each setting
 * maps a message ID to its text. LoadMessages fills lstAppMessage from one section, and
 * SaveMessages writes the list back into the same section layout. Both return false on failure and
 * leave the reason in strErrorMsg.
 */
using Connection.Utils;
using SharpConfig;
using System;
using System.ComponentModel;
using System.IO;

namespace Connection.Controller
{
    public class clsAppMessage
    {
        public int ID { get; set; }
        public string Message { get; set; }

        public clsAppMessage()
        {

        }

        public clsAppMessage(int dID, string strMessage)
        {
            this.ID = dID;
            this.Message = strMessage;
        }
    }

    public class clsAppDesigner
    {
        public BindingList<Controller.clsAppMessage> lstAppMessage;
        public string strErrorMsg;

        public clsAppDesigner()
        {
            // Edit, add and remove are enabled so a bound editor may change, add and delete rows
            // before SaveMessages writes them.
            lstAppMessage = new BindingList<Controller.clsAppMessage>();
            lstAppMessage.AllowEdit = true;
            lstAppMessage.AllowNew = true;
            lstAppMessage.AllowRemove = true;
        }

        /// <summary>
        /// Uygulama cfg dosyasından seçilen dil nosuna ait mesajları yükler.
        /// </summary>
        /// <param name="strFileName">Kaynak dosya adı</param>
        /// <returns>Hata oluşması durumunda false değeri döner.</returns>
        public bool LoadMessages(string strFileName = "TRPApp.cfg", int dLanguageID = 1)
        {
            bool result = false;
            try
            {
                if (!File.Exists(strFileName))
                {
                    result = false;
                    strErrorMsg = string.Format("Dosya ({0}) bulunamadı.", strFileName);
                }
                else
                {

                    Configuration cfg = Configuration.LoadFromFile(strFileName);
                    // The section name is "Language" followed by the number; for example,
                    // dLanguageID 2 reads section Language2.
                    Section section = cfg["Language" + dLanguageID.ToString()];
                    foreach (Setting setting in section)
                        lstAppMessage.Add(new clsAppMessage(setting.Name.ToInt(), setting.GetValue<string>()));
                    result = true;
                }
            }
            catch (Exception e)
            {
                result = false;
                strErrorMsg = string.Format("Dosya ({0}) kaydedilemedi!.Detay:{1}", strFileName, e.ToString());
            }
            return result;
        }

        public bool SaveMessages(string strFileName = "TRPApp.cfg", int dLanguageID = 1)
        {
            bool result = false;
            try
            {
                Configuration cfg;

                // A missing file is not an error here: a new empty configuration is built and then
                // saved under strFileName.
                if (!File.Exists(strFileName))
                {
                    cfg = new Configuration();
                }

                else
                {
                    cfg = Configuration.LoadFromFile(strFileName);
                }


                Section section = cfg["Language" + dLanguageID.ToString()];

                // Each message is stored under its ID as the setting name; settings loaded from
                // the file whose IDs are not in the list stay as they were.
                foreach (clsAppMessage message in lstAppMessage)
                    section[message.ID.ToString()].SetValue<string>(message.Message);
                cfg.Save(strFileName);
                result = true;
            }
            catch (Exception e)
            {
                result = false;
                strErrorMsg = string.Format("Dosya ({0}) kaydedilemedi!.Detay:{1}", strFileName, e.ToString());
            }
            return result;

        }
    }
}

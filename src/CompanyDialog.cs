using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RentaLin.Business;

namespace RentaLin
{
    /// <summary>
    /// Lets the user choose the company to order for when the scanner may order for several.
    /// </summary>
    public partial class CompanyDialog : Form
    {
        private List<Company> companys;

        public string SelectedCompany { get; private set; }

        public CompanyDialog(List<Company> companys)
        {
            InitializeComponent();

            this.companys = companys;
            foreach (Company company in companys)
            {
                listBoxCompanys.Items.Add(string.Format("{0} - {1}", company.Name, company.City));
            }
            listBoxCompanys.SelectedIndex = 0;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            SelectedCompany = companys[listBoxCompanys.SelectedIndex].Code;
            this.DialogResult = DialogResult.OK;
        }
    }
}

using System;

namespace Calsabex.IxleVan.Web
{
    public partial class IxleVanModule
    {
        public IxleVanModule()
        {
            throw new NotImplementedException();
        }

        void context_ProcessRequest(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        void context_EndRequest(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        void context_Error(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }
    }
}

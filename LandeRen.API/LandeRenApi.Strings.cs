namespace LandeRen.API
{
    public partial class LandeRenApi
    {
        // Routes under the API prefix
        private string x() => ApiPath + "account/login";
        private string v() => ApiPath;
        private string aq() => "endpoints/";
        private string o() => "devices/";
        private string ag() => "/";
        private string af() => "/commands";
        private string aa() => "/started";
        private string ab() => "/ack";
        private string ah() => "/analyze";
        private string s() => "/settings";
        private string r() => "/allowed";
        private string n() => "/snapshot";
        private string at() => "updates/";
        private string w() => "/latest";

        // Token storage
        private string ap() => TokenDirectory;

        // Machine GUID in the registry (HKLM)
        private string ad() => @"SOFTWARE\Microsoft\Cryptography";
        private string ac() => "MachineGuid";

        // HTTP
        private string a() => "GET";
        private string aj() => "POST";
        private string ae() => "PATCH";
        private string ak() => "PUT";
        private string l() => "application/json";
        private string q() => "json";
        private string c() => "Authorization";
        private string t() => "Bearer ";
        private string f() => "The server answered with status ";
    }
}

using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace CyberLock
{
    internal class LLMClient : IDisposable
    {
        private readonly string _apiUrl;
        private readonly HttpClient _httpClient;

        internal LLMClient()
        {
            _apiUrl = HttpRequests.CreateravElneNor;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            _httpClient = new HttpClient();
        }

        internal async Task<string> GetResponseAsync(LLMRequest request)
        {
            try
            {
                var httpContent = new StringContent(
                    JsonConvert.SerializeObject(request, new JsonSerializerSettings()
                    {
                        NullValueHandling = NullValueHandling.Ignore,
                        Formatting = Formatting.Indented
                    }),
                    Encoding.UTF8,
                    "application/json");
                HttpResponseMessage response = await _httpClient.PostAsync(_apiUrl, httpContent);
                string content = await response.Content.ReadAsStringAsync();

                // Check if status code indicates success
                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception($"API request failed with status {(int)response.StatusCode}: {content}");
                }

                var llmResponse = JsonConvert.DeserializeObject<LLMResponse>(content);
                if (llmResponse?.Choices != null && llmResponse.Choices.Count > 0)
                {
                    return llmResponse.Choices[0].Message.Content;
                }

                throw new Exception("No response content found in the API response.");
            }
            catch (Exception ex)
            {
                throw new Exception("Error in LLM client: " + ex.Message, ex);
            }
        }

        public void Dispose()
        {
            _httpClient?.Dispose();
        }
    }

    internal class LLMRequest
    {
        [JsonProperty("model_id")]
        internal int ModelId { get; set; }

        [JsonProperty("instruction_type")]
        internal int InstructionType { get; set; }

        [JsonProperty("user_skill_level")]
        internal int UserSkillLevel { get; set; }

        [JsonProperty("verdict_type")]
        internal int VerdictType { get; set; }

        [JsonProperty("file_path")]
        internal string FilePath { get; set; }

        [JsonProperty("extension")]
        internal string Extension { get; set; }

        [JsonProperty("messages")]
        internal System.Collections.Generic.List<Message> Messages { get; set; }

        [JsonProperty("temperature")]
        internal double? Temperature { get; set; }

        [JsonProperty("max_tokens")]
        internal int? MaxTokens { get; set; }

        [JsonProperty("top_p")]
        internal double? TopP { get; set; }

        [JsonProperty("stream")]
        internal bool Stream { get; set; }
    }

    internal class Message
    {
        [JsonProperty("role")]
        internal string Role { get; set; }

        [JsonProperty("content")]
        internal string Content { get; set; }
    }

    internal class LLMResponse
    {
        [JsonProperty("choices")]
        internal System.Collections.Generic.List<Choice> Choices { get; set; }
    }

    internal class Choice
    {
        [JsonProperty("message")]
        internal Message Message { get; set; }
    }
}

// Stand-in for the native MDAS SDK, with its card reader, finger scanner, camera and MDAS server, for
// machines where the real SDK is not installed. The card reader name is the path of a JSON file: the
// card in that reader (see stubs/card.json). It has no UI, server or revocation list. The real SDK,
// exporting the same seven calls, replaces it.
#include <nlohmann/json.hpp>
#include <openssl/sha.h>
#include <cstdio>
#include <ctime>
#include <fstream>
#include <stdexcept>
#include <string>
#include <vector>

using nlohmann::json;

struct Client
{
    bool initialized = false;
    json card;
    std::vector<std::string> pins;
    std::vector<int> tries;
    std::string server;
    long calls = 0;
};

struct Module
{
    Client client;
};

struct Helper
{
    Client* client;
    std::string answer;
};

// A refusal of the request: resultType 1 (unsigned, the client's) or 2 (signed, the card's).
struct Refusal : std::runtime_error
{
    int type;
    std::string field;
    int retry;
    Refusal(int type, const std::string& cause, const std::string& field, int retry = 0)
        : std::runtime_error(cause), type(type), field(field), retry(retry) {}
};

static void checkPin(Client& c, int t, const std::string& pin, const std::string& field)
{
    if (c.tries.at(t) <= 0) { throw Refusal(2, "blocked", field, 0); }
    if (pin != c.pins.at(t))
    {
        c.tries[t]--;
        throw Refusal(2, "wrong PIN", field, c.tries[t]);
    }
    c.tries[t] = c.card["tries"];
}

static void checkFinger(Client& c, const json& finger, const std::string& field)
{
    if (!finger["fingerData"].get<std::string>().empty())
    {
        for (auto& f : c.card["fingers"])
        {
            if (f[0] == finger["fingerIndex"]) { return; }
        }
    }
    throw Refusal(2, "finger not matched", field);
}

static json authenticate(Client& c, const json& req)
{
    int m = req["LOA"]["authenticationMethod"];
    const json& cr = req["credentials"];
    checkPin(c, 0, cr["pin"], "pin");
    if (m % 4 == 1) { checkPin(c, 2, cr["NMoCPin"], "NMoCPin"); }
    if (m % 4 >= 2) { checkFinger(c, cr["fingerPrint_1"], "fingerPrint_1"); }
    if (m % 4 == 3) { checkFinger(c, cr["fingerPrint_2"], "fingerPrint_2"); }
    if (m >= 4 && cr["faceData"]["pProbeImgData"].get<std::string>().empty())
    {
        throw Refusal(2, "face not matched", "faceData");
    }

    // SourceResponse keeps CARD (2); NOCR and NOCR_PREFERRED answer NOCR (0).
    int source = req["scope"]["source"] == 2 ? 2 : 0;
    json infos = json::array();
    for (auto& r : req["scope"]["requiredCitizenInfo"])
    {
        int t = r["infoType"];
        infos.push_back({{"infoType", t}, {"value", c.card["citizenInfo"].at(t)}, {"source", source}});
    }
    for (auto& s : req["scope"]["requiredSecSupplementaryInfo"])
    {
        int t = s;
        infos.push_back({{"infoType", 9 + t}, {"value", c.card["supplementInfo"].at(t)}, {"source", source}});
    }
    return {{"assertion", {{"loa", req["LOA"]}, {"responseInfos", infos}}}};
}

static json sign(Client& c, const json& req)
{
    std::string data = req["toBeSignedData"];
    if (data.empty()) { throw Refusal(1, "nothing to sign", "toBeSignedData"); }
    checkPin(c, 1, req["credentials"]["pin"], "pin");

    // The stand-in's card holds no key: the signature value is the SHA-256 of the data, in hex.
    unsigned char hash[SHA256_DIGEST_LENGTH];
    SHA256(reinterpret_cast<const unsigned char*>(data.data()), data.size(), hash);
    char hex[2 * SHA256_DIGEST_LENGTH + 1];
    for (int i = 0; i < SHA256_DIGEST_LENGTH; i++) { std::snprintf(hex + 2 * i, 3, "%02x", hash[i]); }
    return {{"signedData", {{"hashAlgorithm", "SHA-256"}, {"signatureValue", hex}}}};
}

static json run(Client& c, const std::string& service, const json& req)
{
    if (service == "Initialize")
    {
        std::ifstream file(req["deviceInfo"]["cardReaderName"].get<std::string>());
        json card = json::parse(file, nullptr, false);
        if (card.is_discarded()) { throw Refusal(1, "no card in the reader", "cardReaderName"); }
        if (req["serverAddress"].get<std::string>().empty()) { throw Refusal(1, "no server address", "serverAddress"); }
        c.card = card;
        c.pins = card["pins"].get<std::vector<std::string>>();
        c.tries.assign(c.pins.size(), card["tries"]);
        c.server = req["serverAddress"];
        c.initialized = true;
        return json::object();
    }
    if (!c.initialized) { throw Refusal(1, "not initialized", ""); }
    if (service == "Authenticate") { return authenticate(c, req); }
    if (service == "Sign") { return sign(c, req); }
    if (service == "getMOCFingerIndex")
    {
        const json& f = c.card["fingers"];
        return {{"finger_1", f[0][0]}, {"finger_1_status", f[0][1]}, {"finger_2", f[1][0]}, {"finger_2_status", f[1][1]}};
    }
    if (service == "ChangePIN")
    {
        std::string pin = req["NewPin"];
        if (pin.empty()) { throw Refusal(1, "no new PIN", "NewPin"); }
        int t = req["pinType"];
        checkPin(c, t, req["OldPin"], "OldPin");
        c.pins[t] = pin;
        return json::object();
    }
    if (service == "UnblockPIN")
    {
        int t = req["pinType"];
        checkFinger(c, req["credentials"]["fingerPrint_1"], "fingerPrint_1");
        c.tries.at(t) = c.card["tries"];
        std::string pin = req["credentials"]["pin"];
        if (!pin.empty()) { c.pins[t] = pin; }
        return json::object();
    }
    throw Refusal(1, "unknown service " + service, "");
}

static json refusal(int type, const std::string& cause, const std::string& field, int retry)
{
    json e = {{"category", type == 1 ? "client" : "card"}, {"cause", cause}, {"field", field}, {"retry", retry}};
    return {{"resultType", type}, {"resultException", e}};
}

extern "C"
{
    Module* CreateMDAS() { return new Module(); }

    Client* MDAS_get_MDIS_Client(Module* module) { return &module->client; }

    Helper* CreateHelper(Client* client) { return new Helper{client, ""}; }

    void ReleaseMDAS(Module*, Client* client) { client->initialized = false; }

    void DeleteMDAS(Module* module) { delete module; }

    // Leaves the client alone: Dispose() deletes the module, which holds it, first.
    void DeleteHelper(Helper* helper) { delete helper; }

    const char* Execute(Helper* helper, const char* service, const char* request)
    {
        Client& c = *helper->client;
        json answer, common = json::object();
        try
        {
            json req = json::parse(request);
            c.calls++;
            if (req.contains("signature"))
            {
                char now[32];
                std::time_t t = std::time(nullptr);
                std::strftime(now, sizeof now, "%Y-%m-%dT%H:%M:%SZ", std::gmtime(&t));
                const json& sp = req["signature"];
                common = {{"id", std::to_string(c.calls)}, {"mdasId", c.server}, {"spId", sp["SPID"]},
                          {"nonce", sp["nonce"]}, {"spTimestamp", sp["timestamp"]}, {"mdasTimestamp", now}};
            }
            answer = run(c, service, req);
            answer["resultType"] = 0;
        }
        catch (const Refusal& r)
        {
            answer = refusal(r.type, r.what(), r.field, r.retry);
        }
        catch (const std::exception& e)
        {
            answer = refusal(1, e.what(), "", 0);
        }
        answer.update(common);
        helper->answer = answer.dump();
        return helper->answer.c_str();
    }
}

-- A script as the resource server hands it out (package LUA/t6_hello.lua): it reaches the game
-- through the manager it is given and answers with what it found.
local hello = {}

function hello:Describe(mgr, cardId)
    local card = mgr:FindCsvItem("CSVCard", cardId)
    self.lastCard = card.strName
    return mgr:LanFormat("ActivityGoldCardPercentDescFormat", 25), card.strName, mgr:GetCurScene()
end

function hello.Twice(value)
    return value * 2
end

-- Asks the web server and keeps its answer (HttpDownloader.Request calls back with self first).
function hello:Ask(mgr, url)
    self.answer = nil
    mgr:HttpRequest(url, "q=ping", self, self.OnAnswer)
end

function hello:OnAnswer(text)
    self.answer = text
end

-- Listens to a message only the scripts handle (923, SC_CARD_TRANSFER_TO_BLOOD).
function hello:Listen(mgr)
    self.received = nil
    mgr:RegeditMsgScriptFunc(923, self, self.OnTransfer, "sanguoprotocol.SCTransferCardToBlood")
end

function hello:OnTransfer(msg)
    self.received = msg
end

-- What the scripts keep in their shared globals (Globals, made by the bootstrap).
function hello.Global(name)
    return Globals[name]
end

hello.notAFunction = 5

return hello
